/*
 * Loads ClientTableModel.txt through TableManager.ReaderPList; each SerializableTable call checks
 * one row and adds an entry with no fields under the row's numeric key.
 */
using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_ClientTableModel : ITableOperate
	{
		private const string TAB_FILE_DATA = "ClientTableModel.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			/// <summary>
			/// INVLAID_INDEX is -1, so MAX_RECORD is 0 and a row must carry no values.
			/// </summary>
			MAX_RECORD
		}

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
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
			
			// Any value makes the counts differ; for example, one value gives 1 != 0 and throws.
			if (valuesList.Count != (int)_ID.MAX_RECORD)
			{
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", GetInstanceFile(), _ID.MAX_RECORD, valuesList.Count);
			}
			
			int key					= Convert.ToInt32(skey);
			Tab_ClientTableModel data	= new Tab_ClientTableModel();
			
			_hash.Add(key, data);
		}
	}
}
