/*
 * Loads PropsPostionConfig.txt into a Hashtable keyed by integer row key, where each value is a
 * Tab_PropsPostionConfig built from one eight-column row. LoadTable passes ReaderPList a delegate
 * bound to SerializableTable. SerializableTable checks the key and the column count, converts the
 * model column as text, the X column as a float and the rest as integers, then adds the item. The
 * properties expose the values read-only.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 道具位置配置表
/// </summary>
namespace JaldeLio.Table
{
    [Serializable]
    public class Tab_PropsPostionConfig:ITableOperate
    {
        private const string TAB_FILE_DATA = "PropsPostionConfig.txt";
        /// <summary>
        /// Column positions. The assignments below read these indexes out of declaration order: for
        /// example, m_ProFate reads index 5 (ID_PRO_FATE) and m_ProType reads index 7
        /// (ID_PRO_TYPE).
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_PROMODEL = 0,
            ID_PRO_POSINDEX = 1,
            ID_PRO_POSX = 2,
            ID_PRO_POSZ = 3,
            ID_PRO_ISHIGH = 4,
            ID_PRO_FATE = 5,
            ID_PRO_ORIENTATION = 6,
            ID_PRO_TYPE = 7,
            MAX_RECORD = 8,
        };
        string	m_ProModel;
        int	m_ProFate;
        int	m_ProIsHigh;
        int	m_ProOrientation;
        int	m_ProPosIndex;
        float	m_ProPosX;
        int	m_ProPosZ;
        int	m_ProType;

	public Tab_PropsPostionConfig()
	{
	}
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public string ProModel
	{
		get
		{
			return m_ProModel;
		}
	}
	public int ProFate
	{
		get
		{
			return m_ProFate;
		}
	}
	public int ProIsHigh
	{
		get
		{
			return m_ProIsHigh;
		}
	}
	public int ProOrientation
	{
		get
		{
			return m_ProOrientation;
		}
	}
	public int ProPosIndex
	{
		get
		{
			return m_ProPosIndex;
		}
	}
	public float ProPosX
	{
		get
		{
			return m_ProPosX;
		}
	}
	public int ProPosZ
	{
		get
		{
			return m_ProPosZ;
		}
	}
	public int ProType
	{
		get
		{
			return m_ProType;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	//表格装载
	public bool LoadTable(Hashtable _tab)
	{
		// Reader failure becomes a thrown TableException, so the method returns true or throws.
		if(!TableManager.ReaderPList( GetInstanceFile(),new SerializableTable(SerializableTable), _tab ))
		{
			throw TableException.ErrorReader("Load File{0} Fail!!!",GetInstanceFile());
		}
		return true;
	}
	
	
	public void SerializableTable( ArrayList valuesList ,string skey,Hashtable _hash)
	{
		if( string.IsNullOrEmpty(skey) )
		{
			throw TableException.ErrorReader("Read File{0} as key is Empty Fail!!!",GetInstanceFile());
		}

		//检测表格的一致性
		if(valuesList.Count != (int)Tab_PropsPostionConfig._ID.MAX_RECORD )
		{
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_PropsPostionConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
Tab_PropsPostionConfig _item =new Tab_PropsPostionConfig();
// The model is taken as-is with no parsing, so an empty model column stays empty, while an empty
// integer column throws FormatException.
_item.m_ProModel = valuesList[0] as string;
_item.m_ProFate = Convert.ToInt32(valuesList[5] as string);
_item.m_ProIsHigh = Convert.ToInt32(valuesList[4] as string);
_item.m_ProOrientation = Convert.ToInt32(valuesList[6] as string);
_item.m_ProPosIndex = Convert.ToInt32(valuesList[1] as string);
// X is read with the file's decimal point, whatever the culture; Z is an integer and fails on a
// fractional value.
_item.m_ProPosX = Convert.ToSingle(valuesList[2] as string, System.Globalization.CultureInfo.InvariantCulture);
_item.m_ProPosZ = Convert.ToInt32(valuesList[3] as string);
_item.m_ProType = Convert.ToInt32(valuesList[7] as string);
// The parsed key is stored as a boxed int, and Hashtable.Add throws ArgumentException if a row
// reuses a key.
_hash.Add(key,_item);
	}
	}
}
