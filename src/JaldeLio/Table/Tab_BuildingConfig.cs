using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_BuildingConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "BuildingConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_BUILDING_0,
			ID_BUILDING_1,
			ID_BUILDING_2,
			ID_BUILDING_3,
			ID_BUILDING_4,
			ID_BUILDING_5,
			ID_BUILDING_6,
			ID_BUILDING_7,
			ID_BUILDING_8,
			ID_BUILDING_9,
			ID_BUILDING_10,
			ID_BUILDING_11,
			ID_BUILDING_12,
			ID_BUILDING_13,
			ID_BUILDING_14,
			ID_BUILDING_15,
			MAX_RECORD
		}

		private string[]				m_Building = new string[16];

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public string GetBuildingbyIndex(int idx)
		{
			if ((idx>=0) && (idx<16))
			{
				return m_Building[idx];
			}

			return string.Empty;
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
			Tab_BuildingConfig data		= new Tab_BuildingConfig();
			
			data.m_Building[(int)_ID.ID_BUILDING_0]	= valuesList[(int)_ID.ID_BUILDING_0] as string;
			data.m_Building[(int)_ID.ID_BUILDING_1]	= valuesList[(int)_ID.ID_BUILDING_1] as string;
			data.m_Building[(int)_ID.ID_BUILDING_2]	= valuesList[(int)_ID.ID_BUILDING_2] as string;
			data.m_Building[(int)_ID.ID_BUILDING_3]	= valuesList[(int)_ID.ID_BUILDING_3] as string;
			data.m_Building[(int)_ID.ID_BUILDING_4]	= valuesList[(int)_ID.ID_BUILDING_4] as string;
			data.m_Building[(int)_ID.ID_BUILDING_5]	= valuesList[(int)_ID.ID_BUILDING_5] as string;
			data.m_Building[(int)_ID.ID_BUILDING_6]	= valuesList[(int)_ID.ID_BUILDING_6] as string;
			data.m_Building[(int)_ID.ID_BUILDING_7]	= valuesList[(int)_ID.ID_BUILDING_7] as string;
			data.m_Building[(int)_ID.ID_BUILDING_8]	= valuesList[(int)_ID.ID_BUILDING_8] as string;
			data.m_Building[(int)_ID.ID_BUILDING_9]	= valuesList[(int)_ID.ID_BUILDING_9] as string;
			data.m_Building[(int)_ID.ID_BUILDING_10]	= valuesList[(int)_ID.ID_BUILDING_10] as string;
			data.m_Building[(int)_ID.ID_BUILDING_11]	= valuesList[(int)_ID.ID_BUILDING_11] as string;
			data.m_Building[(int)_ID.ID_BUILDING_12]	= valuesList[(int)_ID.ID_BUILDING_12] as string;
			data.m_Building[(int)_ID.ID_BUILDING_13]	= valuesList[(int)_ID.ID_BUILDING_13] as string;
			data.m_Building[(int)_ID.ID_BUILDING_14]	= valuesList[(int)_ID.ID_BUILDING_14] as string;
			data.m_Building[(int)_ID.ID_BUILDING_15]	= valuesList[(int)_ID.ID_BUILDING_15] as string;
			
			_hash.Add(key, data);
		}
	}
}
