/*
 * Loads PropsConfig.txt into a Hashtable that maps an integer row key to a Tab_PropsConfig
 * carrying fifty integer prop IDs in column order. LoadTable passes TableManager.ReaderPList this
 * table's file name, a SerializableTable delegate bound to this instance and the target Hashtable.
 * SerializableTable validates one row, copies its fifty columns into a new instance and adds it.
 * The loading instance itself keeps an all-zero array. Callers fetch IDs with GetPropsIDbyIndex.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 道具配置表
/// </summary>
namespace JaldeLio.Table
{
    /// <summary>
    /// One instance per table row; m_PropsID[i] holds the value of column i.
    /// </summary>
    [Serializable]
    public class Tab_PropsConfig:ITableOperate
    {
        /// <summary>
        /// File name used for reading and quoted in every TableException message this class throws.
        /// </summary>
        private const string TAB_FILE_DATA = "PropsConfig.txt";
        /// <summary>
        /// ID_PROPSID_n is both the column index in valuesList and the slot in m_PropsID.
        /// MAX_RECORD, 50, is the exact number of values a row must supply.
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_PROPSID_0 = 0,
            ID_PROPSID_1 = 1,
            ID_PROPSID_2 = 2,
            ID_PROPSID_3 = 3,
            ID_PROPSID_4 = 4,
            ID_PROPSID_5 = 5,
            ID_PROPSID_6 = 6,
            ID_PROPSID_7 = 7,
            ID_PROPSID_8 = 8,
            ID_PROPSID_9 = 9,
            ID_PROPSID_10 = 10,
            ID_PROPSID_11 = 11,
            ID_PROPSID_12 = 12,
            ID_PROPSID_13 = 13,
            ID_PROPSID_14 = 14,
            ID_PROPSID_15 = 15,
            ID_PROPSID_16 = 16,
            ID_PROPSID_17 = 17,
            ID_PROPSID_18 = 18,
            ID_PROPSID_19 = 19,
            ID_PROPSID_20 = 20,
            ID_PROPSID_21 = 21,
            ID_PROPSID_22 = 22,
            ID_PROPSID_23 = 23,
            ID_PROPSID_24 = 24,
            ID_PROPSID_25 = 25,
            ID_PROPSID_26 = 26,
            ID_PROPSID_27 = 27,
            ID_PROPSID_28 = 28,
            ID_PROPSID_29 = 29,
            ID_PROPSID_30 = 30,
            ID_PROPSID_31 = 31,
            ID_PROPSID_32 = 32,
            ID_PROPSID_33 = 33,
            ID_PROPSID_34 = 34,
            ID_PROPSID_35 = 35,
            ID_PROPSID_36 = 36,
            ID_PROPSID_37 = 37,
            ID_PROPSID_38 = 38,
            ID_PROPSID_39 = 39,
            ID_PROPSID_40 = 40,
            ID_PROPSID_41 = 41,
            ID_PROPSID_42 = 42,
            ID_PROPSID_43 = 43,
            ID_PROPSID_44 = 44,
            ID_PROPSID_45 = 45,
            ID_PROPSID_46 = 46,
            ID_PROPSID_47 = 47,
            ID_PROPSID_48 = 48,
            ID_PROPSID_49 = 49,
            MAX_RECORD = 50,
        };
        /// <summary>
        /// Its length of 50 has to stay equal to MAX_RECORD and to the literal bound in
        /// GetPropsIDbyIndex. If the column count changes, the array, the bound, the enum and the
        /// assignment list all change together.
        /// </summary>
        int[]	m_PropsID = new int[50];

	public Tab_PropsConfig()
	{
	}
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public int GetPropsIDbyIndex (int idx)
	{
		// Valid indexes run from 0 to 49. For example, idx 50 or -1 skips the array read and
		// returns -1 instead of throwing IndexOutOfRangeException.
		if( idx >= 0 && idx < 50 )
		{
			return m_PropsID[idx];
		} 
		// This -1 matches INVLAID_INDEX, but a stored ID of -1 returns the same value, so the
		// result alone does not prove idx was in range.
		return -1; 
	}
	//////////////////////////////////////////////////////////////////////////
	//表格装载
	public bool LoadTable(Hashtable _tab)
	{
		// SerializableTable is wrapped as the row callback for ReaderPList. If the reader reports
		// failure, it is rethrown as a TableException, so a normal return is always true.
		if(!TableManager.ReaderPList( GetInstanceFile(),new SerializableTable(SerializableTable), _tab ))
		{
			throw TableException.ErrorReader("Load File{0} Fail!!!",GetInstanceFile());
		}
		return true;
	}
	
	
	/// <summary>
	/// Converts one row into a new Tab_PropsConfig in _hash. skey is the row key, and valuesList
	/// holds only the data columns, starting with ID_PROPSID_0.
	/// </summary>
	public void SerializableTable( ArrayList valuesList ,string skey,Hashtable _hash)
	{
		if( string.IsNullOrEmpty(skey) )
		{
			// Checked first so that a blank key fails with the file name rather than later inside
			// Convert.ToInt32.
			throw TableException.ErrorReader("Read File{0} as key is Empty Fail!!!",GetInstanceFile());
		}

		//检测表格的一致性
		if(valuesList.Count != (int)Tab_PropsConfig._ID.MAX_RECORD )
		{
			// For example, 51 values give CodeSize:50 and DataSize:51. Passing this check
			// guarantees indexes 0 to 49 below exist.
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_PropsConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
        Tab_PropsConfig _item = new Tab_PropsConfig();
        // A non-string element turns into null through as string and then into 0. Empty or
        // non-numeric text throws FormatException, and out-of-range numbers throw
        // OverflowException, aborting the whole table load.
        _item.m_PropsID[0] = Convert.ToInt32(valuesList[0] as string);
        _item.m_PropsID[1] = Convert.ToInt32(valuesList[1] as string);
        _item.m_PropsID[2] = Convert.ToInt32(valuesList[2] as string);
        _item.m_PropsID[3] = Convert.ToInt32(valuesList[3] as string);
        _item.m_PropsID[4] = Convert.ToInt32(valuesList[4] as string);
        _item.m_PropsID[5] = Convert.ToInt32(valuesList[5] as string);
        _item.m_PropsID[6] = Convert.ToInt32(valuesList[6] as string);
        _item.m_PropsID[7] = Convert.ToInt32(valuesList[7] as string);
        _item.m_PropsID[8] = Convert.ToInt32(valuesList[8] as string);
        _item.m_PropsID[9] = Convert.ToInt32(valuesList[9] as string);
        _item.m_PropsID[10] = Convert.ToInt32(valuesList[10] as string);
        _item.m_PropsID[11] = Convert.ToInt32(valuesList[11] as string);
        _item.m_PropsID[12] = Convert.ToInt32(valuesList[12] as string);
        _item.m_PropsID[13] = Convert.ToInt32(valuesList[13] as string);
        _item.m_PropsID[14] = Convert.ToInt32(valuesList[14] as string);
        _item.m_PropsID[15] = Convert.ToInt32(valuesList[15] as string);
        _item.m_PropsID[16] = Convert.ToInt32(valuesList[16] as string);
        _item.m_PropsID[17] = Convert.ToInt32(valuesList[17] as string);
        _item.m_PropsID[18] = Convert.ToInt32(valuesList[18] as string);
        _item.m_PropsID[19] = Convert.ToInt32(valuesList[19] as string);
        _item.m_PropsID[20] = Convert.ToInt32(valuesList[20] as string);
        _item.m_PropsID[21] = Convert.ToInt32(valuesList[21] as string);
        _item.m_PropsID[22] = Convert.ToInt32(valuesList[22] as string);
        _item.m_PropsID[23] = Convert.ToInt32(valuesList[23] as string);
        _item.m_PropsID[24] = Convert.ToInt32(valuesList[24] as string);
        _item.m_PropsID[25] = Convert.ToInt32(valuesList[25] as string);
        _item.m_PropsID[26] = Convert.ToInt32(valuesList[26] as string);
        _item.m_PropsID[27] = Convert.ToInt32(valuesList[27] as string);
        _item.m_PropsID[28] = Convert.ToInt32(valuesList[28] as string);
        _item.m_PropsID[29] = Convert.ToInt32(valuesList[29] as string);
        _item.m_PropsID[30] = Convert.ToInt32(valuesList[30] as string);
        _item.m_PropsID[31] = Convert.ToInt32(valuesList[31] as string);
        _item.m_PropsID[32] = Convert.ToInt32(valuesList[32] as string);
        _item.m_PropsID[33] = Convert.ToInt32(valuesList[33] as string);
        _item.m_PropsID[34] = Convert.ToInt32(valuesList[34] as string);
        _item.m_PropsID[35] = Convert.ToInt32(valuesList[35] as string);
        _item.m_PropsID[36] = Convert.ToInt32(valuesList[36] as string);
        _item.m_PropsID[37] = Convert.ToInt32(valuesList[37] as string);
        _item.m_PropsID[38] = Convert.ToInt32(valuesList[38] as string);
        _item.m_PropsID[39] = Convert.ToInt32(valuesList[39] as string);
        _item.m_PropsID[40] = Convert.ToInt32(valuesList[40] as string);
        _item.m_PropsID[41] = Convert.ToInt32(valuesList[41] as string);
        _item.m_PropsID[42] = Convert.ToInt32(valuesList[42] as string);
        _item.m_PropsID[43] = Convert.ToInt32(valuesList[43] as string);
        _item.m_PropsID[44] = Convert.ToInt32(valuesList[44] as string);
        _item.m_PropsID[45] = Convert.ToInt32(valuesList[45] as string);
        _item.m_PropsID[46] = Convert.ToInt32(valuesList[46] as string);
        _item.m_PropsID[47] = Convert.ToInt32(valuesList[47] as string);
        _item.m_PropsID[48] = Convert.ToInt32(valuesList[48] as string);
        _item.m_PropsID[49] = Convert.ToInt32(valuesList[49] as string);

        // The key was parsed from skey, so a non-numeric key has already thrown. The key is stored
        // boxed as int, so lookups must use an int. A duplicate key makes Hashtable.Add throw
        // ArgumentException.
        _hash.Add(key, _item);
    }
	}
}
