/*
 * Loads ObstacleConfig.txt into a Hashtable that maps an integer row key to a Tab_ObstacleConfig
 * holding fifty integer IDs. LoadTable passes TableManager.ReaderPList the file name, the target
 * table and a SerializableTable delegate bound to this instance. SerializableTable turns one row's
 * key and values into one new entry. The instance that runs LoadTable acts only as the loader:
 * every row gets a fresh instance, so the loader's own array stays all zero. Callers read a row's
 * IDs through GetObstacleIDbyIndex.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 障碍物配置表
/// </summary>
namespace JaldeLio.Table
{
    /// <summary>
    /// Each instance is one table row, with its fifty ID columns kept in column order in
    /// m_ObstacleID.
    /// </summary>
    [Serializable]
    public class Tab_ObstacleConfig:ITableOperate
    {
        /// <summary>
        /// Table file name; GetInstanceFile returns it, and every load error message includes it.
        /// </summary>
        private const string TAB_FILE_DATA = "ObstacleConfig.txt";
        /// <summary>
        /// Column positions in a row. ID_OBSTACLEID_n is the index into both valuesList and
        /// m_ObstacleID. MAX_RECORD is the exact column count a row must have. INVLAID_INDEX holds
        /// -1, the same value GetObstacleIDbyIndex returns for an out-of-range index.
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_OBSTACLEID_0 = 0,
            ID_OBSTACLEID_1 = 1,
            ID_OBSTACLEID_2 = 2,
            ID_OBSTACLEID_3 = 3,
            ID_OBSTACLEID_4 = 4,
            ID_OBSTACLEID_5 = 5,
            ID_OBSTACLEID_6 = 6,
            ID_OBSTACLEID_7 = 7,
            ID_OBSTACLEID_8 = 8,
            ID_OBSTACLEID_9 = 9,
            ID_OBSTACLEID_10 = 10,
            ID_OBSTACLEID_11 = 11,
            ID_OBSTACLEID_12 = 12,
            ID_OBSTACLEID_13 = 13,
            ID_OBSTACLEID_14 = 14,
            ID_OBSTACLEID_15 = 15,
            ID_OBSTACLEID_16 = 16,
            ID_OBSTACLEID_17 = 17,
            ID_OBSTACLEID_18 = 18,
            ID_OBSTACLEID_19 = 19,
            ID_OBSTACLEID_20 = 20,
            ID_OBSTACLEID_21 = 21,
            ID_OBSTACLEID_22 = 22,
            ID_OBSTACLEID_23 = 23,
            ID_OBSTACLEID_24 = 24,
            ID_OBSTACLEID_25 = 25,
            ID_OBSTACLEID_26 = 26,
            ID_OBSTACLEID_27 = 27,
            ID_OBSTACLEID_28 = 28,
            ID_OBSTACLEID_29 = 29,
            ID_OBSTACLEID_30 = 30,
            ID_OBSTACLEID_31 = 31,
            ID_OBSTACLEID_32 = 32,
            ID_OBSTACLEID_33 = 33,
            ID_OBSTACLEID_34 = 34,
            ID_OBSTACLEID_35 = 35,
            ID_OBSTACLEID_36 = 36,
            ID_OBSTACLEID_37 = 37,
            ID_OBSTACLEID_38 = 38,
            ID_OBSTACLEID_39 = 39,
            ID_OBSTACLEID_40 = 40,
            ID_OBSTACLEID_41 = 41,
            ID_OBSTACLEID_42 = 42,
            ID_OBSTACLEID_43 = 43,
            ID_OBSTACLEID_44 = 44,
            ID_OBSTACLEID_45 = 45,
            ID_OBSTACLEID_46 = 46,
            ID_OBSTACLEID_47 = 47,
            ID_OBSTACLEID_48 = 48,
            ID_OBSTACLEID_49 = 49,
            MAX_RECORD = 50,
        };
        /// <summary>
        /// Sized 50 to match MAX_RECORD. The bound in GetObstacleIDbyIndex and the fifty
        /// assignments in SerializableTable repeat that 50, so a change in column count has to
        /// update the enum, this size, that bound and the assignments together.
        /// </summary>
        int[]	m_ObstacleID = new int[50];

	public Tab_ObstacleConfig()
	{
	}
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public int GetObstacleIDbyIndex (int idx)
	{
		// Keeps reads inside the array: idx 49 returns the last column, while idx 50 or -1 skips
		// the read and returns -1 instead of throwing IndexOutOfRangeException.
		if( idx >= 0 && idx < 50 )
		{
			return m_ObstacleID[idx];
		} 
		// A stored ID of -1 comes back as the same value, so -1 alone does not show whether idx
		// was in range.
		return -1; 
	}
	//////////////////////////////////////////////////////////////////////////
	//表格装载
	public bool LoadTable(Hashtable _tab)
	{
		// The delegate is bound to this instance's SerializableTable, which adds the rows to _tab.
		// A false result from the reader is turned into a thrown TableException, so the method
		// either returns true or throws; it never returns false.
		if(!TableManager.ReaderPList( GetInstanceFile(),new SerializableTable(SerializableTable), _tab ))
		{
			throw TableException.ErrorReader("Load File{0} Fail!!!",GetInstanceFile());
		}
		return true;
	}
	
	
	/// <summary>
	/// Adds one row to _hash. The key arrives separately in skey, and valuesList holds only the
	/// data columns, with index 0 being ID_OBSTACLEID_0.
	/// </summary>
	public void SerializableTable( ArrayList valuesList ,string skey,Hashtable _hash)
	{
		// A null or empty key is rejected before any parsing, so the error names the table file
		// instead of surfacing as a bare conversion exception.
		if( string.IsNullOrEmpty(skey) )
		{
			throw TableException.ErrorReader("Read File{0} as key is Empty Fail!!!",GetInstanceFile());
		}

		//检测表格的一致性
		if(valuesList.Count != (int)Tab_ObstacleConfig._ID.MAX_RECORD )
		{
			// For example, a row with 49 values throws with CodeSize:50 and DataSize:49. Checking
			// the count first keeps every index read below within range.
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_ObstacleConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
        Tab_ObstacleConfig _item = new Tab_ObstacleConfig();
        // Each column is cast with as string, so a non-string element becomes null, which
        // Convert.ToInt32 turns into 0. An empty or non-numeric string throws FormatException, and
        // a value outside the int range throws OverflowException, which aborts the load.
        _item.m_ObstacleID[0] = Convert.ToInt32(valuesList[0] as string);
        _item.m_ObstacleID[1] = Convert.ToInt32(valuesList[1] as string);
        _item.m_ObstacleID[2] = Convert.ToInt32(valuesList[2] as string);
        _item.m_ObstacleID[3] = Convert.ToInt32(valuesList[3] as string);
        _item.m_ObstacleID[4] = Convert.ToInt32(valuesList[4] as string);
        _item.m_ObstacleID[5] = Convert.ToInt32(valuesList[5] as string);
        _item.m_ObstacleID[6] = Convert.ToInt32(valuesList[6] as string);
        _item.m_ObstacleID[7] = Convert.ToInt32(valuesList[7] as string);
        _item.m_ObstacleID[8] = Convert.ToInt32(valuesList[8] as string);
        _item.m_ObstacleID[9] = Convert.ToInt32(valuesList[9] as string);
        _item.m_ObstacleID[10] = Convert.ToInt32(valuesList[10] as string);
        _item.m_ObstacleID[11] = Convert.ToInt32(valuesList[11] as string);
        _item.m_ObstacleID[12] = Convert.ToInt32(valuesList[12] as string);
        _item.m_ObstacleID[13] = Convert.ToInt32(valuesList[13] as string);
        _item.m_ObstacleID[14] = Convert.ToInt32(valuesList[14] as string);
        _item.m_ObstacleID[15] = Convert.ToInt32(valuesList[15] as string);
        _item.m_ObstacleID[16] = Convert.ToInt32(valuesList[16] as string);
        _item.m_ObstacleID[17] = Convert.ToInt32(valuesList[17] as string);
        _item.m_ObstacleID[18] = Convert.ToInt32(valuesList[18] as string);
        _item.m_ObstacleID[19] = Convert.ToInt32(valuesList[19] as string);
        _item.m_ObstacleID[20] = Convert.ToInt32(valuesList[20] as string);
        _item.m_ObstacleID[21] = Convert.ToInt32(valuesList[21] as string);
        _item.m_ObstacleID[22] = Convert.ToInt32(valuesList[22] as string);
        _item.m_ObstacleID[23] = Convert.ToInt32(valuesList[23] as string);
        _item.m_ObstacleID[24] = Convert.ToInt32(valuesList[24] as string);
        _item.m_ObstacleID[25] = Convert.ToInt32(valuesList[25] as string);
        _item.m_ObstacleID[26] = Convert.ToInt32(valuesList[26] as string);
        _item.m_ObstacleID[27] = Convert.ToInt32(valuesList[27] as string);
        _item.m_ObstacleID[28] = Convert.ToInt32(valuesList[28] as string);
        _item.m_ObstacleID[29] = Convert.ToInt32(valuesList[29] as string);
        _item.m_ObstacleID[30] = Convert.ToInt32(valuesList[30] as string);
        _item.m_ObstacleID[31] = Convert.ToInt32(valuesList[31] as string);
        _item.m_ObstacleID[32] = Convert.ToInt32(valuesList[32] as string);
        _item.m_ObstacleID[33] = Convert.ToInt32(valuesList[33] as string);
        _item.m_ObstacleID[34] = Convert.ToInt32(valuesList[34] as string);
        _item.m_ObstacleID[35] = Convert.ToInt32(valuesList[35] as string);
        _item.m_ObstacleID[36] = Convert.ToInt32(valuesList[36] as string);
        _item.m_ObstacleID[37] = Convert.ToInt32(valuesList[37] as string);
        _item.m_ObstacleID[38] = Convert.ToInt32(valuesList[38] as string);
        _item.m_ObstacleID[39] = Convert.ToInt32(valuesList[39] as string);
        _item.m_ObstacleID[40] = Convert.ToInt32(valuesList[40] as string);
        _item.m_ObstacleID[41] = Convert.ToInt32(valuesList[41] as string);
        _item.m_ObstacleID[42] = Convert.ToInt32(valuesList[42] as string);
        _item.m_ObstacleID[43] = Convert.ToInt32(valuesList[43] as string);
        _item.m_ObstacleID[44] = Convert.ToInt32(valuesList[44] as string);
        _item.m_ObstacleID[45] = Convert.ToInt32(valuesList[45] as string);
        _item.m_ObstacleID[46] = Convert.ToInt32(valuesList[46] as string);
        _item.m_ObstacleID[47] = Convert.ToInt32(valuesList[47] as string);
        _item.m_ObstacleID[48] = Convert.ToInt32(valuesList[48] as string);
        _item.m_ObstacleID[49] = Convert.ToInt32(valuesList[49] as string);

        // The key is stored as a boxed int, so lookups must use an int rather than the key text.
        // Hashtable.Add throws ArgumentException when two rows share a key; for example, two rows
        // keyed "3" fail on the second one.
        _hash.Add(key, _item);
    }
	}
}
