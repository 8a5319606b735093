/*
 * Loads SceneConfig.txt through TableManager.ReaderPList into a Hashtable of Tab_SceneConfig rows
 * keyed by integer id. Each SerializableTable call checks the value count, parses the values by
 * their _ID positions and adds a fresh instance. Callers then read a scene's type, landscape,
 * difficulty, switch name and twelve obstacle collection ids.
 */
using System;
using System.Collections;

namespace JaldeLio.Table
{
	[Serializable]
	public class Tab_SceneConfig : ITableOperate
	{
		private const string TAB_FILE_DATA = "SceneConfig.txt";
		/// <summary>
		/// Members are column positions in valuesList: scene type 0, landscape 1, difficulty 2,
		/// switch name 3 and collections 4 to 15, so MAX_RECORD is 16.
		/// </summary>
		public enum _ID
		{
			INVLAID_INDEX = -1,
			ID_SCENE_TYPE_ID,
			ID_LANDSCAPE_ID,
			ID_DIFFICULT,
			ID_SWITCH_NAME,
			ID_OBSTACLE_COLLECTION_ID_0,
			ID_OBSTACLE_COLLECTION_ID_1,
			ID_OBSTACLE_COLLECTION_ID_2,
			ID_OBSTACLE_COLLECTION_ID_3,
			ID_OBSTACLE_COLLECTION_ID_4,
			ID_OBSTACLE_COLLECTION_ID_5,
			ID_OBSTACLE_COLLECTION_ID_6,
			ID_OBSTACLE_COLLECTION_ID_7,
			ID_OBSTACLE_COLLECTION_ID_8,
			ID_OBSTACLE_COLLECTION_ID_9,
			ID_OBSTACLE_COLLECTION_ID_10,
			ID_OBSTACLE_COLLECTION_ID_11,
			MAX_RECORD
		}
		/// <summary>
		/// Counts the collection columns: 15 - 4 + 1 = 12, which sizes m_ObstacleCollectionID and
		/// bounds its index.
		/// </summary>
		private static readonly int MAX_COLLECTIONS = (int)_ID.ID_OBSTACLE_COLLECTION_ID_11 - (int)_ID.ID_OBSTACLE_COLLECTION_ID_0 + 1;

		private int				m_Difficult;
		private int				m_LandscapeID;
		private int[]				m_ObstacleCollectionID = new int[MAX_COLLECTIONS];
		private int				m_SceneTypeID;
		private string				m_SwitchName;

		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		/// <summary>
		/// An index out of range yields -1 instead of throwing; for example, idx 12 and idx -1 both
		/// return -1.
		/// </summary>
		public int GetObstacleCollectionIDbyIndex(int idx)
		{
			if ((idx>=0) && (idx<MAX_COLLECTIONS))
			{
				return m_ObstacleCollectionID[idx];
			}

			return -1;
		}

		public int Difficult
		{
			get { return m_Difficult; }
		}

		public int LandscapeID
		{
			get { return m_LandscapeID; }
		}

		public int SceneTypeID
		{
			get { return m_SceneTypeID; }
		}

		public string SwitchName
		{
			get { return m_SwitchName; }
		}

		/// <summary>
		/// Throws a TableException when ReaderPList reports failure, so a false return never
		/// reaches callers.
		/// </summary>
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
			
			// Every row needs exactly 16 values, so a column added or dropped in the file without
			// changing _ID stops the load here.
			if (valuesList.Count != (int)_ID.MAX_RECORD)
			{
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", GetInstanceFile(), _ID.MAX_RECORD, valuesList.Count);
			}
			
			// A non-numeric key makes Convert.ToInt32 throw, and a repeated key makes _hash.Add
			// throw at the end.
			int key				= Convert.ToInt32(skey);
			Tab_SceneConfig data	= new Tab_SceneConfig();
			
			// Each value is read by its _ID position, so the file's column order must match the
			// enum. A value that is not a string becomes null, which Convert.ToInt32 turns into 0.
			data.m_Difficult		= Convert.ToInt32(valuesList[(int)_ID.ID_DIFFICULT] as string);
			data.m_LandscapeID		= Convert.ToInt32(valuesList[(int)_ID.ID_LANDSCAPE_ID] as string);
			data.m_ObstacleCollectionID[0]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_0] as string);
			data.m_ObstacleCollectionID[1]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_1] as string);
			data.m_ObstacleCollectionID[2]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_2] as string);
			data.m_ObstacleCollectionID[3]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_3] as string);
			data.m_ObstacleCollectionID[4]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_4] as string);
			data.m_ObstacleCollectionID[5]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_5] as string);
			data.m_ObstacleCollectionID[6]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_6] as string);
			data.m_ObstacleCollectionID[7]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_7] as string);
			data.m_ObstacleCollectionID[8]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_8] as string);
			data.m_ObstacleCollectionID[9]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_9] as string);
			data.m_ObstacleCollectionID[10]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_10] as string);
			data.m_ObstacleCollectionID[11]	= Convert.ToInt32(valuesList[(int)_ID.ID_OBSTACLE_COLLECTION_ID_11] as string);
			data.m_SceneTypeID		= Convert.ToInt32(valuesList[(int)_ID.ID_SCENE_TYPE_ID] as string);
			// The switch name is kept as the raw string, without parsing.
			data.m_SwitchName		= valuesList[(int)_ID.ID_SWITCH_NAME] as string;
			
			_hash.Add(key, data);
		}
	}
}
