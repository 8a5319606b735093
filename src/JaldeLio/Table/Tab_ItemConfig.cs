using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_ItemConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "ItemConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_NAME_ID,
			ID_DIS_ID,
			ID_ICON,
			ID_COST_1,
			ID_COST_2,
			ID_COST_3,
			ID_COST_4,
			ID_COST_5,
			MAX_RECORD
		}
		private static readonly int MAX_ITEMS = (int)_ID.ID_COST_5 - (int)_ID.ID_COST_1 + 1;

		private int[]				m_Cost = new int[MAX_ITEMS];
		private int				m_DisId;
		private string				m_Icon;
		private int				m_NameId;

		public int GetCostbyIndex(int idx)
		{
			if ((idx>=0) && (idx<MAX_ITEMS))
			{
				return m_Cost[idx];
			}

			return -1;
		}

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public int DisId
		{
			get { return m_DisId; }
		}

		public string Icon
		{
			get { return m_Icon; }
		}

		public int NameId
		{
			get { return m_NameId; }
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
			Tab_ItemConfig data	= new Tab_ItemConfig();
			
			data.m_Cost[0]		= Convert.ToInt32(valuesList[(int)_ID.ID_COST_1] as string);
			data.m_Cost[1]		= Convert.ToInt32(valuesList[(int)_ID.ID_COST_2] as string);
			data.m_Cost[2]		= Convert.ToInt32(valuesList[(int)_ID.ID_COST_3] as string);
			data.m_Cost[3]		= Convert.ToInt32(valuesList[(int)_ID.ID_COST_4] as string);
			data.m_Cost[4]		= Convert.ToInt32(valuesList[(int)_ID.ID_COST_5] as string);
			data.m_DisId		= Convert.ToInt32(valuesList[(int)_ID.ID_DIS_ID] as string);
			data.m_Icon		= valuesList[(int)_ID.ID_ICON] as string;
			data.m_NameId		= Convert.ToInt32(valuesList[(int)_ID.ID_NAME_ID] as string);
			
			_hash.Add(key, data);
		}
	}
}
