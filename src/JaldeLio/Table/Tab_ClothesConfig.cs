/*
 * Reads the clothes table file into a Hashtable that maps each integer row key to one
 * Tab_ClothesConfig. LoadTable passes SerializableTable and the target Hashtable to
 * TableManager.ReaderPList and throws if that reader reports failure. SerializableTable turns each
 * row of seven column strings into a new instance with typed fields, which the properties expose
 * read-only.
 */
using UnityEngine;
using System.Collections;

namespace JaldeLio.Table
{
	[System.Serializable]
	public class Tab_ClothesConfig : ITableOperate
	{
		// 对应的表数据文件名
		private const string TAB_FILE_DATA = "ClothesConfig.txt";

		/// <summary>
		/// Tab_RowInfoForDebug
		/// </summary>
		public enum _ID
		{
			INVLAID_INDEX = -1,

			ID_NAME_ID = 0, //名字Id(列号:0)
			ID_DES_ID = 1, //描述Id(列号:1)
			ID_CLOTH_3D = 2, //3D资源(列号:2)
			ID_COIN = 3, //道具加成(列号:3)
			ID_DOLLOR = 4, //附件(列号:4)
			ID_GOODS_ID = 5, //商品编号(列号:5)
			ID_PROP_RATE = 6, //主属性加成比例(列号:6)
 
			/// <summary>
			/// MAX_RECORD gets the value 7, one past ID_PROP_RATE, and is the exact column count
			/// each row must have.
			/// </summary>
			MAX_RECORD,
		}
		int m_Coin;
		int m_Dollor;
		int m_PropRate;
		string m_Cloth3d;
		int m_DesId;
		int m_GoodsId;
		int m_NameId;
		// 返回数据表文件名
		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		/// <summary>
		   /// (列名:3)道具加成
		   ///（int 型）
		/// </summary>
		public int Coin
		{ 
			get{return m_Coin;}			
		}
		/// <summary>
		   /// (列名:4)附件
		   ///（int 型）
		/// </summary>
		public int Dollor
		{ 
			get{return m_Dollor;}			
		}
		/// <summary>
		   /// (列名:6)主属性加成比例
		   ///（int 型）
		/// </summary>
		public int PropRate
		{ 
			get{return m_PropRate;}			
		}
		/// <summary>
		   /// (列名:2)3D资源
		   ///（string 型）
		/// </summary>
		public string Cloth3d
		{ 
			get{return m_Cloth3d;}			
		}
		/// <summary>
		   /// (列名:1)描述Id
		   ///（int 型）
		/// </summary>
		public int DesId
		{ 
			get{return m_DesId;}			
		}
		/// <summary>
		   /// (列名:5)商品编号
		   ///（int 型）
		/// </summary>
		public int GoodsId
		{ 
			get{return m_GoodsId;}			
		}
		/// <summary>
		   /// (列名:0)名字Id
		   ///（int 型）
		/// </summary>
		public int NameId
		{ 
			get{return m_NameId;}			
		}

		/// <summary>
		/// 读取表数据
		/// </summary>
		public bool LoadTable(Hashtable _tab)
		{
			// A failed read throws instead of returning false, so callers only ever see true.
			if (!TableManager.ReaderPList(GetInstanceFile(), SerializableTable, _tab)) {
				throw TableException.ErrorReader("Load File{0} Fail!!!", GetInstanceFile());
			}
			return true;
		}

		// 反串行化表格数据文件
		public void SerializableTable(ArrayList valuesList, string skey, Hashtable _hash)
		{
			if ( string.IsNullOrEmpty(skey)  ) {
				throw TableException.ErrorReader("Read File{0} as key is Empty Fail!!!", GetInstanceFile());
			}
			// This check runs before valuesList[0] to valuesList[6] are read, so a row with 6 or 8
			// columns fails here.
			if (valuesList.Count != (int)_ID.MAX_RECORD) {
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", GetInstanceFile(), _ID.MAX_RECORD, valuesList.Count);
			}

			// A key that is not a number, such as "a1", makes Convert.ToInt32 throw.
			int _KeyValue = System.Convert.ToInt32(skey);

			// Each row gets a fresh object, and the instance running this method keeps its own
			// fields unchanged.
			Tab_ClothesConfig tabValue = new Tab_ClothesConfig();

			// A cell that is not a string becomes null through "as", and Convert.ToInt32 turns a
			// null string into 0.
			tabValue.m_Coin = System.Convert.ToInt32(valuesList[3]as string);
			tabValue.m_Dollor = System.Convert.ToInt32(valuesList[4]as string);
			tabValue.m_PropRate = System.Convert.ToInt32(valuesList[6]as string);
			tabValue.m_Cloth3d =(valuesList[2]as string);
			tabValue.m_DesId = System.Convert.ToInt32(valuesList[1]as string);
			tabValue.m_GoodsId = System.Convert.ToInt32(valuesList[5]as string);
			tabValue.m_NameId = System.Convert.ToInt32(valuesList[0]as string);

			// Hashtable.Add throws on a duplicate key, so two rows keyed "12" stop the load.
			_hash.Add(_KeyValue, tabValue);
		}

	}
}
