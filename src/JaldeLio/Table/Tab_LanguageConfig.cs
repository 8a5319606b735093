using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_LanguageConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "LanguageConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_CHINESE,
			ID_ENGLISH,
			ID_JAPANESE,
			MAX_RECORD
		}

		private string				m_Chinese;
		private string				m_English;
		private string				m_Japanese;

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public string Chinese
		{
			get { return m_Chinese; }
		}

		public string English
		{
			get { return m_English; }
		}

		public string Japanese
		{
			get { return m_Japanese; }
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
			Tab_LanguageConfig data		= new Tab_LanguageConfig();
			
			data.m_Chinese	= valuesList[(int)_ID.ID_CHINESE] as string;
			data.m_English	= valuesList[(int)_ID.ID_ENGLISH] as string;
			data.m_Japanese	= valuesList[(int)_ID.ID_JAPANESE] as string;
			
			_hash.Add(key, data);
		}
	}
}
