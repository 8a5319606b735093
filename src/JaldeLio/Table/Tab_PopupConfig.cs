/*
 * Loads PopupConfig.txt into a Hashtable from integer row key to a Tab_PopupConfig holding three
 * integer columns: TitleId, DisId and Type. LoadTable hands ReaderPList a delegate bound to
 * SerializableTable. SerializableTable requires a non-empty key and exactly three values, parses
 * each value with Convert.ToInt32 and adds one entry per row.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 提示内容配置表
/// </summary>
namespace JaldeLio.Table
{
    [Serializable]
    public class Tab_PopupConfig:ITableOperate
    {
        private const string TAB_FILE_DATA = "PopupConfig.txt";
        /// <summary>
        /// Column positions. The fields are filled out of enum order, so m_DisId reads index 1 and
        /// m_TitleId reads index 0.
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_TITLE_ID = 0,
            ID_DIS_ID = 1,
            ID_TYPE = 2,
            MAX_RECORD = 3,
        };
        int	m_DisId;
        int	m_TitleId;

        int m_Type;

	public Tab_PopupConfig()
	{
	}

    /// <summary>
    /// Exposes the third column, ID_TYPE, read-only like the other fields.
    /// </summary>
    public int Type
    {
        get { return m_Type; }
    }
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public int DisId
	{
		get
		{
			return m_DisId;
		}
	}
	public int TitleId
	{
		get
		{
			return m_TitleId;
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
		if(valuesList.Count != (int)Tab_PopupConfig._ID.MAX_RECORD )
		{
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_PopupConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
Tab_PopupConfig _item =new Tab_PopupConfig();
_item.m_DisId = Convert.ToInt32(valuesList[1] as string);
_item.m_TitleId = Convert.ToInt32(valuesList[0] as string);
_item.m_Type = Convert.ToInt32(valuesList[2] as string);
// A repeated key makes Hashtable.Add throw ArgumentException. An empty or non-numeric column has
// already thrown FormatException above.
_hash.Add(key,_item);
	}
	}
}
