using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_LandscapeConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "LandscapeConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_LANDSCAPE_0,
			ID_LANDSCAPE_1,
			ID_LANDSCAPE_2,
			ID_LANDSCAPE_3,
			ID_LANDSCAPE_4,
			ID_LANDSCAPE_5,
			ID_LANDSCAPE_6,
			ID_LANDSCAPE_7,
			ID_LANDSCAPE_8,
			ID_LANDSCAPE_9,
			ID_LANDSCAPE_10,
			ID_LANDSCAPE_11,
			ID_LANDSCAPE_12,
			ID_LANDSCAPE_13,
			ID_LANDSCAPE_14,
			ID_LANDSCAPE_15,
			MAX_RECORD
		}

		private string[]				m_Landscape = new string[16];

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public string GetLandscapebyIndex(int idx)
		{
			if ((idx>=0) && (idx<16))
			{
				return m_Landscape[idx];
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
			
			int key				= Convert.ToInt32(skey);
			Tab_LandscapeConfig data	= new Tab_LandscapeConfig();
			
			data.m_Landscape[0]		= valuesList[(int)_ID.ID_LANDSCAPE_0] as string;
			data.m_Landscape[1]		= valuesList[(int)_ID.ID_LANDSCAPE_1] as string;
			data.m_Landscape[2]		= valuesList[(int)_ID.ID_LANDSCAPE_2] as string;
			data.m_Landscape[3]		= valuesList[(int)_ID.ID_LANDSCAPE_3] as string;
			data.m_Landscape[4]		= valuesList[(int)_ID.ID_LANDSCAPE_4] as string;
			data.m_Landscape[5]		= valuesList[(int)_ID.ID_LANDSCAPE_5] as string;
			data.m_Landscape[6]		= valuesList[(int)_ID.ID_LANDSCAPE_6] as string;
			data.m_Landscape[7]		= valuesList[(int)_ID.ID_LANDSCAPE_7] as string;
			data.m_Landscape[8]		= valuesList[(int)_ID.ID_LANDSCAPE_8] as string;
			data.m_Landscape[9]		= valuesList[(int)_ID.ID_LANDSCAPE_9] as string;
			data.m_Landscape[10]		= valuesList[(int)_ID.ID_LANDSCAPE_10] as string;
			data.m_Landscape[11]		= valuesList[(int)_ID.ID_LANDSCAPE_11] as string;
			data.m_Landscape[12]		= valuesList[(int)_ID.ID_LANDSCAPE_12] as string;
			data.m_Landscape[13]		= valuesList[(int)_ID.ID_LANDSCAPE_13] as string;
			data.m_Landscape[14]		= valuesList[(int)_ID.ID_LANDSCAPE_14] as string;
			data.m_Landscape[15]		= valuesList[(int)_ID.ID_LANDSCAPE_15] as string;
			
			_hash.Add(key, data);
		}
	}
}
