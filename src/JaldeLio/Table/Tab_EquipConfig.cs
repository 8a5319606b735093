using UnityEngine;
using System.Collections;

namespace JaldeLio.Table
{
	[System.Serializable]
	public class Tab_EquipConfig : ITableOperate
	{
		// 对应的表数据文件名
		private const string TAB_FILE_DATA = "EquipConfig.txt";

		/// <summary>
		/// Tab_RowInfoForDebug
		/// </summary>
		public enum _ID
		{
			INVLAID_INDEX = -1,

			ID_NAME_ID = 0, //名字Id(列号:0)
			ID_DES_ID = 1, //描述Id(列号:1)
			ID_ICON_2D = 2, //2Dicon(列号:2)
			ID_EQUIP_3D = 3, //3D资源(列号:3)
			ID_EQUIP_LEVEL = 4, //等级(列号:4)
			ID_COIN = 5, //道具加成(列号:5)
			ID_DOLLOR = 6, //附件(列号:6)
			ID_GOODS_ID = 7, //商品编号(列号:7)
			ID_KILL_COIN = 8, //击杀金币(列号:8)
 
			MAX_RECORD,
		}
		int m_Coin;
		int m_Dollor;
		int m_KillCoin;
		int m_DesId;
		string m_Equip3d;
		int m_EquipLevel;
		int m_GoodsId;
		string m_Icon2d;
		int m_NameId;
		// 返回数据表文件名
		public string GetInstanceFile()
		{
			return TAB_FILE_DATA;
		}

		/// <summary>
		   /// (列名:5)道具加成
		   ///（int 型）
		/// </summary>
		public int Coin
		{ 
			get{return m_Coin;}			
		}
		/// <summary>
		   /// (列名:6)附件
		   ///（int 型）
		/// </summary>
		public int Dollor
		{ 
			get{return m_Dollor;}			
		}
		/// <summary>
		   /// (列名:8)击杀金币
		   ///（int 型）
		/// </summary>
		public int KillCoin
		{ 
			get{return m_KillCoin;}			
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
		   /// (列名:3)3D资源
		   ///（string 型）
		/// </summary>
		public string Equip3d
		{ 
			get{return m_Equip3d;}			
		}
		/// <summary>
		   /// (列名:4)等级
		   ///（int 型）
		/// </summary>
		public int EquipLevel
		{ 
			get{return m_EquipLevel;}			
		}
		/// <summary>
		   /// (列名:7)商品编号
		   ///（int 型）
		/// </summary>
		public int GoodsId
		{ 
			get{return m_GoodsId;}			
		}
		/// <summary>
		   /// (列名:2)2Dicon
		   ///（string 型）
		/// </summary>
		public string Icon2d
		{ 
			get{return m_Icon2d;}			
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
			// This returns true or throws; callers never see false.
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
			// Exactly 9 values per row (columns 0 to 8), since MAX_RECORD comes right after
			// ID_KILL_COIN.
			if (valuesList.Count != (int)_ID.MAX_RECORD) {
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", GetInstanceFile(), _ID.MAX_RECORD, valuesList.Count);
			}

			// A key that is not an integer throws. Entries are stored under boxed int keys, so
			// lookups by string will not find them.
			int _KeyValue = System.Convert.ToInt32(skey);

			// Each row gets a fresh instance; the instance running this method only parses and
			// stores nothing itself.
			Tab_EquipConfig tabValue = new Tab_EquipConfig();

			// The positions follow _ID, for example coin 5, level 4 and kill coin 8. A null cell
			// reads as 0, and text that is not an integer throws.
			tabValue.m_Coin = System.Convert.ToInt32(valuesList[5]as string);
			tabValue.m_Dollor = System.Convert.ToInt32(valuesList[6]as string);
			tabValue.m_KillCoin = System.Convert.ToInt32(valuesList[8]as string);
			tabValue.m_DesId = System.Convert.ToInt32(valuesList[1]as string);
			// A cell that is not a string becomes null here instead of failing.
			tabValue.m_Equip3d =(valuesList[3]as string);
			tabValue.m_EquipLevel = System.Convert.ToInt32(valuesList[4]as string);
			tabValue.m_GoodsId = System.Convert.ToInt32(valuesList[7]as string);
			tabValue.m_Icon2d =(valuesList[2]as string);
			tabValue.m_NameId = System.Convert.ToInt32(valuesList[0]as string);

			// A repeated id makes Hashtable.Add throw and stops the load.
			_hash.Add(_KeyValue, tabValue);
		}

	}
}
