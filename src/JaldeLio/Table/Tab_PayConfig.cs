/*
 * Loads PayConfig.txt into a Hashtable that maps an integer row key to a Tab_PayConfig holding the
 * five integer columns of one row. LoadTable gives TableManager.ReaderPList a delegate bound to
 * SerializableTable. SerializableTable rejects an empty key or any row whose column count is not
 * 5, parses each column with Convert.ToInt32 and adds the new item under the parsed key.
 */
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 支付配置表
/// </summary>
namespace JaldeLio.Table
{
    [Serializable]
    public class Tab_PayConfig:ITableOperate
    {
        private const string TAB_FILE_DATA = "PayConfig.txt";
        /// <summary>
        /// Column positions. For example, row values [10, 20, 500, 6, 3] give NameId 10, DisId 20,
        /// CoinNum 500, CostMoney 6 and GoodId 3.
        /// </summary>
        public enum _ID
        {
            INVLAID_INDEX = -1,
            ID_NAME_ID = 0,
            ID_DIS_ID = 1,
            ID_COIN_NUM = 2,
            ID_COST_MONEY = 3,
            ID_GOOD_ID = 4,
            MAX_RECORD = 5,
        };
        int	m_CoinNum;
        int	m_CostMoney;
        int	m_DisId;
        int	m_GoodId;
        int	m_NameId;

	public Tab_PayConfig()
	{
	}
	//////////////////////////////////////////////////////////////////////////
	//public interface
    public string GetInstanceFile()
    {
		return TAB_FILE_DATA;
    }
	//属性接口
	public int CoinNum
	{
		get
		{
			return m_CoinNum;
		}
	}
	public int CostMoney
	{
		get
		{
			return m_CostMoney;
		}
	}
	public int DisId
	{
		get
		{
			return m_DisId;
		}
	}
	public int GoodId
	{
		get
		{
			return m_GoodId;
		}
	}
	public int NameId
	{
		get
		{
			return m_NameId;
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
		if(valuesList.Count != (int)Tab_PayConfig._ID.MAX_RECORD )
		{
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
			                            GetInstanceFile(),Tab_PayConfig._ID.MAX_RECORD,valuesList.Count);
		}
		//转换关键字
		int key = Convert.ToInt32( skey );
		//转换数值
Tab_PayConfig _item =new Tab_PayConfig();
// Every column goes through as string and then Convert.ToInt32. A non-string element yields 0, and
// an empty or non-numeric string throws FormatException, stopping the load.
_item.m_CoinNum = Convert.ToInt32(valuesList[2] as string);
_item.m_CostMoney = Convert.ToInt32(valuesList[3] as string);
_item.m_DisId = Convert.ToInt32(valuesList[1] as string);
_item.m_GoodId = Convert.ToInt32(valuesList[4] as string);
_item.m_NameId = Convert.ToInt32(valuesList[0] as string);
// Hashtable.Add throws ArgumentException if an earlier row already used this integer key.
_hash.Add(key,_item);
	}
	}
}
