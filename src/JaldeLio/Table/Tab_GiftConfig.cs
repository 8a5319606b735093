using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_GiftConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "GiftConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_CHAR_ID,
			ID_CLOTH_ID,
			ID_CLOTH_PIC,
			ID_EQUIP_ID,
			ID_COIN_NUM,
			ID_DUTY_TIME,
			ID_DIS_TYPE,
			ID_MIN_TIME,
			ID_MAX_TIME,
			ID_WEALTH_TIP,
			MAX_RECORD
		}

		private int				m_CharID;
		private int				m_ClothID;
		private string				m_ClothPic;
		private int				m_CoinNum;
		private int				m_DisType;
		private int				m_DutyTime;
		private int				m_EquipID;
		private int				m_MaxTime;
		private int				m_MinTime;
		private int				m_WealthTip;

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public int CharID
		{
			get { return m_CharID; }
		}

		public int ClothID
		{
			get { return m_ClothID; }
		}

		public string ClothPic
		{
			get { return m_ClothPic; }
		}

		public int CoinNum
		{
			get { return m_CoinNum; }
		}

		public int DisType
		{
			get { return m_DisType; }
		}

		public int DutyTime
		{
			get { return m_DutyTime; }
		}

		public int EquipID
		{
			get { return m_EquipID; }
		}

		public int MaxTime
		{
			get { return m_MaxTime; }
		}

		public int MinTime
		{
			get { return m_MinTime; }
		}

		public int WealthTip
		{
			get { return m_WealthTip; }
		}

		public bool LoadTable(Hashtable _tab)
		{
			if ( !TableManager.ReaderPList(GetInstanceFile(), SerializableTable, _tab) )
			{
				throw TableException.ErrorReader("Load File{0} Fail!!!", GetInstanceFile());
			}
			
			return true;
		}
		
		public void SerializableTable(ArrayList valuesList, string skey, Hashtable _hash)
		{
			if (string.IsNullOrEmpty(skey))
			{
				throw TableException.ErrorReader("Read File{0} as key is Empty Fail!!!", GetInstanceFile());
			}
			
			if (valuesList.Count != (int)_ID.MAX_RECORD)
			{
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", GetInstanceFile(), _ID.MAX_RECORD, valuesList.Count);
			}
			
			int key				= Convert.ToInt32(skey);
			Tab_GiftConfig data		= new Tab_GiftConfig();
			
			data.m_CharID		= Convert.ToInt32(valuesList[(int)_ID.ID_CHAR_ID] as string);
			data.m_ClothID		= Convert.ToInt32(valuesList[(int)_ID.ID_CLOTH_ID] as string);
			data.m_ClothPic	= valuesList[(int)_ID.ID_CLOTH_PIC] as string;
			data.m_CoinNum	= Convert.ToInt32(valuesList[(int)_ID.ID_COIN_NUM] as string);
			data.m_DisType	= Convert.ToInt32(valuesList[(int)_ID.ID_DIS_TYPE] as string);
			data.m_DutyTime	= Convert.ToInt32(valuesList[(int)_ID.ID_DUTY_TIME] as string);
			data.m_EquipID	= Convert.ToInt32(valuesList[(int)_ID.ID_EQUIP_ID] as string);
			data.m_MaxTime	= Convert.ToInt32(valuesList[(int)_ID.ID_MAX_TIME] as string);
			data.m_MinTime	= Convert.ToInt32(valuesList[(int)_ID.ID_MIN_TIME] as string);
			data.m_WealthTip	= Convert.ToInt32(valuesList[(int)_ID.ID_WEALTH_TIP] as string);
			
			_hash.Add(key, data);
		}
	}
}
