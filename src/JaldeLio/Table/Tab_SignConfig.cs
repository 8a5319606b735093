/*
 * Loads SignConfig.txt through TableManager.ReaderPList into a Hashtable of Tab_SignConfig entries
 * keyed by integer id, each holding one parsed Reward value.
 */
using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_SignConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "SignConfig.txt";
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_REWARD,
			/// <summary>
			/// ID_REWARD is 0 and MAX_RECORD is 1, so each row has exactly one value.
			/// </summary>
			MAX_RECORD
		}

		private int				m_Reward;

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		public int Reward
		{
			get { return m_Reward; }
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
			
			// The key and the reward must be integer text. For example, key "3" with value "50"
			// stores Reward 50 under 3, and a second row keyed "3" makes Add throw.
			int key				= Convert.ToInt32(skey);
			Tab_SignConfig data	= new Tab_SignConfig();
			
			data.m_Reward	= Convert.ToInt32(valuesList[(int)_ID.ID_REWARD] as string);
			
			_hash.Add(key, data);
		}
	}
}
