/*
 * Holds one row of the role configuration table and loads all rows from RoleConfig.txt. LoadTable
 * passes SerializableTable as a callback to TableManager.ReaderPList. SerializableTable checks one
 * row's values and string key, fills a new instance and adds it to the hashtable under the key as
 * an int. After that, the properties give read-only access to each row.
 */
using System;
using System.Collections;

namespace JaldeLio.Table
{
	[System.Serializable]
	public class Tab_RoleConfig : ITableOperate
	{
		/// <summary>
		/// Values are column positions in a row. INVLAID_INDEX is -1, so ID_NAME_ID is 0 and
		/// MAX_RECORD is 8, the required column count.
		/// </summary>
		public enum	_ID : int
		{
			INVLAID_INDEX = -1,
			ID_NAME_ID,
			ID_SEX_ID,
			ID_AVATAR_2D ,
			ID_AVATAR_3D ,
			ID_EXTRA_WEARING,
			ID_CLOTH_1 ,
			ID_CLOTH_2 ,
			ID_CLOTH_3,
			MAX_RECORD
		}
		const string TAB_FILE_DATA = "RoleConfig.txt";

		int	  m_SexId;    
		string m_Avatar2d;
		string m_Avatar3d;
		string m_ExtraWearing;
		/// <summary>
		/// Holds the three cloth columns: 7 - 5 + 1 = 3.
		/// </summary>
		int[] m_Cloth = new int[_ID.ID_CLOTH_3 - _ID.ID_CLOTH_1 + 1];
		int m_NameId;

		public string GetInstanceFile() { return TAB_FILE_DATA; }
		public Tab_RoleConfig()
		{

		}

		public int SexId
		{
			get { return m_SexId; }
		}

		public string Avatar2d
		{
			get
			{
				return m_Avatar2d;
			}
		}

		public string Avatar3d
		{
			get
			{
				return m_Avatar3d;
			}
		}

		public int GetClothbyIndex(int idx)
		{
			// An index outside 0 to 2 returns -1 instead of throwing.
			if(idx >= 0 && idx < m_Cloth.Length)
				return m_Cloth[idx];
			return -1;
		}
		
		public string ExtraWearing
		{
			get
			{
				return m_ExtraWearing;
			}

		}
		public int NameId
		{
			get
			{
				return m_NameId;
			}
		}

		public bool LoadTable(Hashtable _tab)
		{
			// A failed read throws, so this method only ever returns true.
			if (!TableManager.ReaderPList(GetInstanceFile(), new SerializableTable(SerializableTable), _tab))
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
			// A row with more or fewer than 8 values is rejected.
			if (valuesList.Count != (int)_ID.MAX_RECORD)
			{
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", GetInstanceFile(), _ID.MAX_RECORD, valuesList.Count);
			}

			// A non-numeric key makes Convert.ToInt32 throw a FormatException.
			int createID = Convert.ToInt32(skey);
			Tab_RoleConfig temp = new Tab_RoleConfig();

			// If a value is not a string, "as" gives null, and Convert.ToInt32 turns null into 0.
			temp.m_SexId = Convert.ToInt32(valuesList[(int)_ID.ID_SEX_ID] as string);
			temp.m_Avatar2d = (valuesList[(int)_ID.ID_AVATAR_2D] as string);
			temp.m_Avatar3d = (valuesList[(int)_ID.ID_AVATAR_3D] as string);
			temp.m_Cloth[0] = Convert.ToInt32(valuesList[(int)_ID.ID_CLOTH_1] as string);
			temp.m_Cloth[1] = Convert.ToInt32(valuesList[(int)_ID.ID_CLOTH_2] as string);
			temp.m_Cloth[2] = Convert.ToInt32(valuesList[(int)_ID.ID_CLOTH_3] as string);
			temp.m_ExtraWearing = valuesList[(int)_ID.ID_EXTRA_WEARING] as string;

			temp.m_NameId = Convert.ToInt32(valuesList[(int)_ID.ID_NAME_ID] as string);

			// Hashtable.Add throws if two rows share the same key.
			_hash.Add(createID, temp);
		}
	}
}
