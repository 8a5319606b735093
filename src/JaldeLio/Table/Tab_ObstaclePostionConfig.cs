/*
 * Loads ObstaclePostionConfig.txt into a Hashtable keyed by integer row key, where each value is a
 * Tab_ObstaclePostionConfig built from one seven-column row. LoadTable passes ReaderPList a
 * delegate bound to SerializableTable. SerializableTable checks the key and the column count,
 * converts each column to its field's type and adds one entry. The properties then expose the
 * fields read-only.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 障碍物位置配置表
/// </summary>
namespace JaldeLio.Table
{
    [Serializable]
    public class Tab_ObstaclePostionConfig:ITableOperate
    {
        private const string TAB_FILE_DATA = "ObstaclePostionConfig.txt";
        /// <summary>
        /// Column positions in a row. The fields below are filled in their own order, so only the
        /// index each assignment reads ties it to a column: for example, m_ObsActiveRate comes from
        /// index 6, which is ID_OBS_ACTIVE_RATE.
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_OBSMODEL = 0,
            ID_OBS_POSINDEX = 1,
            ID_OBS_POSX = 2,
            ID_OBS_POSZ = 3,
            ID_OBS_ORIENTATION = 4,
            ID_OBS_RATE = 5,
            ID_OBS_ACTIVE_RATE = 6,
            MAX_RECORD = 7,
        };
        string	m_ObsModel;
        int	m_ObsActiveRate;
        int	m_ObsOrientation;
        int	m_ObsPosIndex;
        float	m_ObsPosX;
        int	m_ObsPosZ;
        int	m_ObsRate;

	public Tab_ObstaclePostionConfig()
	{
	}
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public string ObsModel
	{
		get
		{
			return m_ObsModel;
		}
	}
	public int ObsActiveRate
	{
		get
		{
			return m_ObsActiveRate;
		}
	}
	public int ObsOrientation
	{
		get
		{
			return m_ObsOrientation;
		}
	}
	public int ObsPosIndex
	{
		get
		{
			return m_ObsPosIndex;
		}
	}
	public float ObsPosX
	{
		get
		{
			return m_ObsPosX;
		}
	}
	public int ObsPosZ
	{
		get
		{
			return m_ObsPosZ;
		}
	}
	public int ObsRate
	{
		get
		{
			return m_ObsRate;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	//表格装载
	public bool LoadTable(Hashtable _tab)
	{
		// A reader failure is rethrown as a TableException, so this method returns true or throws.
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
		if(valuesList.Count != (int)Tab_ObstaclePostionConfig._ID.MAX_RECORD )
		{
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_ObstaclePostionConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
Tab_ObstaclePostionConfig _item =new Tab_ObstaclePostionConfig();
// The model name is kept as the raw string, and a non-string element gives null. The integer
// columns below instead throw FormatException on empty or non-numeric text.
_item.m_ObsModel = valuesList[0] as string;
_item.m_ObsActiveRate = Convert.ToInt32(valuesList[6] as string);
_item.m_ObsOrientation = Convert.ToInt32(valuesList[4] as string);
_item.m_ObsPosIndex = Convert.ToInt32(valuesList[1] as string);
// The file writes decimals with a point, whatever the device's culture.
_item.m_ObsPosX = Convert.ToSingle(valuesList[2] as string, System.Globalization.CultureInfo.InvariantCulture);
_item.m_ObsPosZ = Convert.ToInt32(valuesList[3] as string);
_item.m_ObsRate = Convert.ToInt32(valuesList[5] as string);
// The key is a boxed int, and a repeated key makes Hashtable.Add throw ArgumentException.
_hash.Add(key,_item);
	}
	}
}
