/*
 * Loads ResourceLoadingConfig.txt into a Hashtable from integer row key to a
 * Tab_ResourceLoadingConfig holding a resource path, a resource name and an integer PreLoad value.
 * LoadTable hands ReaderPList a delegate bound to SerializableTable. SerializableTable requires a
 * non-empty key and exactly three values, then stores each row as one new entry.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 资源加载配置表
/// </summary>
namespace JaldeLio.Table
{
    [Serializable]
    public class Tab_ResourceLoadingConfig:ITableOperate
    {
        private const string TAB_FILE_DATA = "ResourceLoadingConfig.txt";
        /// <summary>
        /// Column positions. The path comes first in a row and the name second, which is the
        /// reverse of the field order below.
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_RESOURCEPATH = 0,
            ID_RESOURCENAME = 1,
            ID_PRELOAD = 2,
            MAX_RECORD = 3,
        };
        int	m_PreLoad;
        string	m_ResourceName;
        string	m_ResourcePath;

	public Tab_ResourceLoadingConfig()
	{
	}
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public int PreLoad
	{
		get
		{
			return m_PreLoad;
		}
	}
	public string ResourceName
	{
		get
		{
			return m_ResourceName;
		}
	}
	public string ResourcePath
	{
		get
		{
			return m_ResourcePath;
		}
	}
	//////////////////////////////////////////////////////////////////////////
	//表格装载
	public bool LoadTable(Hashtable _tab)
	{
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
		if(valuesList.Count != (int)Tab_ResourceLoadingConfig._ID.MAX_RECORD )
		{
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_ResourceLoadingConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
Tab_ResourceLoadingConfig _item =new Tab_ResourceLoadingConfig();
// Only PreLoad is parsed, so only an empty or non-numeric third column throws FormatException. The
// path and name are stored as given, and a non-string element becomes null.
_item.m_PreLoad = Convert.ToInt32(valuesList[2] as string);
_item.m_ResourceName = valuesList[1] as string;
_item.m_ResourcePath = valuesList[0] as string;
// The key is a boxed int, and a duplicate key makes Hashtable.Add throw ArgumentException.
_hash.Add(key,_item);
	}
	}
}
