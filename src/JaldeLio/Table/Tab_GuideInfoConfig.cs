using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_GuideInfoConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "GuideInfoConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_DIS_ID,
			ID_TRIGGER_ID,
			ID_TRIGGER_DISTANCE,
			MAX_RECORD
		}

		private int				m_DisId;
		private float				m_TriggerDistance;
		private int				m_TriggerId;

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public int DisId
		{
			get { return m_DisId; }
		}

		public float TriggerDistance
		{
			get { return m_TriggerDistance; }
		}

		public int TriggerId
		{
			get { return m_TriggerId; }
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
			
			int key						= Convert.ToInt32(skey);
			Tab_GuideInfoConfig data		= new Tab_GuideInfoConfig();
			
			data.m_DisId		= Convert.ToInt32(valuesList[(int)_ID.ID_DIS_ID] as string);
			data.m_TriggerDistance	= Convert.ToSingle(valuesList[(int)_ID.ID_TRIGGER_DISTANCE] as string, System.Globalization.CultureInfo.InvariantCulture);
			data.m_TriggerId	= Convert.ToInt32(valuesList[(int)_ID.ID_TRIGGER_ID] as string);
			
			_hash.Add(key, data);
		}
	}
}
