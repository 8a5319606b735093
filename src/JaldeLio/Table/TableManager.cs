/*
 * Holds one static Hashtable per configuration table and fills it from tab-separated text assets
 * under Resources. Each GetXxx accessor loads its table on first use, when the table is still
 * empty, by calling LoadTable on a new Tab_ object with the shared static table to fill. The
 * InitTable coroutine instead loads every table up front, one per frame. The GetXxxByID methods go
 * through the accessors, so a lookup by id can also trigger loading. ReaderPList is the line
 * parser: it splits a text asset into rows and hands each row to a SerializableTable callback
 * together with the table to fill.
 */
using UnityEngine;
using System;
using System.Collections;

namespace JaldeLio.Table
{
    /// <summary>
    /// 数据表管理器，读取和存储数据表
    /// </summary>
    [Serializable]
    public class TableManager
    {
        //<BuildingConfig>
        //属性：建筑配置表
        static Hashtable g_BuildingConfig = new Hashtable();
        //表结束
        //属性：“客户端数据表模型”
        static Hashtable g_ClientTableModel = new Hashtable();
        //表结束
        //<ClothesConfig>
        //属性：服装、服饰打包化配置表
        static Hashtable g_ClothesConfig = new Hashtable();
        //表结束
        //<EquipConfig>
        //属性：装备=武器系列配置表
        static Hashtable g_EquipConfig = new Hashtable();
        //表结束
        //<GambleConfig>
        //属性：赌博系统配置总表
        static Hashtable g_GambleConfig = new Hashtable();
        //表结束
        //<GiftConfig>
        //属性：礼包类总配置表
        static Hashtable g_GiftConfig = new Hashtable();
        //表结束
        //<GuideInfoConfig>
        //属性：引导信息总配置表
        static Hashtable g_GuideInfoConfig = new Hashtable();
        //表结束
        //<ItemConfig>
        //属性：道具类配置表
        static Hashtable g_ItemConfig = new Hashtable();
        //表结束
        //<LandscapeConfig>
        //属性：地形总配置表
        static Hashtable g_LandscapeConfig = new Hashtable();
        //表结束
        //<LanguageConfig>
        //属性：语言总配置表
        static Hashtable g_LanguageConfig = new Hashtable();
        //表结束
        //<ObstacleConfig>
        //属性：障碍物配置表
        static Hashtable g_ObstacleConfig = new Hashtable();
        //表结束
        //<ObstaclePostionConfig>
        //属性：障碍物位置表
        static Hashtable g_ObstaclePostionConfig = new Hashtable();
        //表结束
        //<PayConfig>
        //属性：充值总表
        static Hashtable g_PayConfig = new Hashtable();
        //表结束
        //<PopupConfig>
        //属性：弹窗总配置表
        static Hashtable g_PopupConfig = new Hashtable();
        //表结束
        //<PropsConfig>
        //属性：道具总表
        static Hashtable g_PropsConfig = new Hashtable();
        //表结束
        //<PropsPostionConfig>
        //属性：道具位置表
        static Hashtable g_PropsPostionConfig = new Hashtable();
        //表结束
        //<ResourceLoadingConfig>
        //属性：资源加载配置表
        static Hashtable g_ResourceLoadingConfig = new Hashtable();
        //表结束
        //<RoleConfig>
        //属性：角色形象总表
        static Hashtable g_RoleConfig = new Hashtable();
        //表结束
        //<SceneConfig>
        //属性：场景总配置表
        static Hashtable g_SceneConfig = new Hashtable();
        //表结束
        //<SignConfig>
        //属性：签到总配置表
        static Hashtable g_SignConfig = new Hashtable();
        //表结束


        /// <summary>
        /// 读取以制表符分隔的配置数据表
        /// </summary>
        /// <param name="xmlFile">数据表文件名（取第一个“.”之前的部分作为资源路径加载）</param>
        /// <param name="_fun">数据表类型的回调方法</param>
        /// <param name="_hash">（数据表类型的）散列表</param>
        /// <returns></returns>
        public static bool ReaderPList(string xmlFile, SerializableTable _fun, Hashtable _hash)
        {
            // Only the part before the first '.' is kept as the Resources path, because
            // Resources.Load takes a path without an extension. For example "Config/Item.txt"
            // becomes "Config/Item", and "Item.v2.txt" also becomes "Item".
            string[] xmlStrList = xmlFile.Split('.');

            // Resources.Load looks the path up among assets in Resources folders. The `as` cast
            // yields a TextAsset, or null when the asset is missing or of another type.
            TextAsset _Ass = Resources.Load(xmlStrList[0], typeof(TextAsset)) as TextAsset;

            // Rows are split on '\n' only, so a file saved with CRLF line ends keeps a trailing
            // '\r' on each line. That '\r' ends up at the end of the last field; for example
            // "1\tA\tB\r" gives the values "A" and "B\r".
            string[] lineArray = _Ass.text.Split('\n');

            foreach (string textLine in lineArray)
            {
                // Empty lines are skipped, such as the empty piece that follows a final newline
                // ("a\nb\n" splits into "a", "b", ""). A line holding only '\r' from a CRLF file
                // is not empty. It goes on as a row keyed "\r" with no values.
                if (string.IsNullOrEmpty(textLine))
                    continue;

                // Split keeps empty fields, so two tabs in a row give an empty string and every
                // later column keeps its position. For example "7\t\tX" gives the key "7" and the
                // values "" and "X".
                string[] strArray = textLine.Split('\t');

                if (strArray.Length == 0)
                    continue;

                // The first column is the row key and is passed to the callback as a string.
                // Turning it into whatever key type the table stores is left to the callback.
                string nodeName = strArray[0];

                // A row with an empty first column, such as a line starting with a tab, stops the
                // whole read and returns false. Rows before it have already been handed to the
                // callback, so the table can be left partly filled.
                if (string.IsNullOrEmpty(nodeName))
                    return false;

                // Holds the row's remaining columns in file order, as strings. Value index i
                // corresponds to column i + 1 of the line.
                ArrayList _listValve = new ArrayList();

                for (int i = 1; i < strArray.Length; i++)
                {
                    // Values are added unchanged, with no trimming or parsing. Any conversion to
                    // numbers is up to the callback.
                    _listValve.Add(strArray[i]);
                }

                // The callback receives the values, the key and the same Hashtable for every row,
                // and decides itself what to store. Rows reach it in file order, so if two rows
                // share a key, the outcome depends on how the callback writes into the table.
                _fun(_listValve, nodeName, _hash);
            }
            // Reached only when no row had an empty key. A file with no usable lines still returns
            // true, with nothing passed to the callback.
            return true;
        }

        //<建立数据表的各个属性的Get方法>
        //<建筑物配置表>
        public static Hashtable GetBuildingConfig()
        {
            // The table loads lazily, the first time it is asked for while empty. A source that
            // yields zero records leaves Count at 0, so every later call runs LoadTable again. The
            // check is not locked, so it relies on callers using it from one thread.
            if (g_BuildingConfig.Count == 0)
            {
                // A fresh Tab_BuildingConfig is made here only to run the load. It is dropped
                // afterwards, and the rows live in the static g_BuildingConfig.
                Tab_BuildingConfig LoadFunc = new Tab_BuildingConfig();

                LoadFunc.LoadTable(g_BuildingConfig);
            }
            // The live static table is returned, not a copy, so any change a caller makes is seen
            // by every later caller and by GetBuildingConfigByID.
            return g_BuildingConfig;
        }
        //“建筑物配置表”结束
        //<客户端数据表模型>
        public static Hashtable GetClientTableModel()
        {
            // Same lazy rule as GetBuildingConfig. The filled table is shared with InitTable and
            // GetClientTableModelByID.
            if (g_ClientTableModel.Count == 0)
            {
                Tab_ClientTableModel LoadFunc = new Tab_ClientTableModel();

                LoadFunc.LoadTable(g_ClientTableModel);
            }
            return g_ClientTableModel;
        }
        //“客户端数据表模型”结束

        //<服装、服饰打包化配置表>
        public static Hashtable GetClothesConfig()
        {
            // Loads clothes rows on first use, when the table is empty. GetClothesConfigByID
            // relies on this accessor to trigger the load.
            if (g_ClothesConfig.Count == 0)
            {
                Tab_ClothesConfig LoadFunc = new Tab_ClothesConfig();

                LoadFunc.LoadTable(g_ClothesConfig);
            }
            return g_ClothesConfig;
        }
        //“服装、服饰打包化配置表”结束

        //<装备-武器系列配置表>
        public static Hashtable GetEquipConfig()
        {
            // Equip rows load lazily the same way. A partial load that left some rows behind is
            // not retried, because Count is no longer 0.
            if (g_EquipConfig.Count == 0)
            {
                Tab_EquipConfig LoadFunc = new Tab_EquipConfig();

                LoadFunc.LoadTable(g_EquipConfig);
            }
            return g_EquipConfig;
        }
        //“装备-武器系列配置表”结束

        //<赌博系统配置总表>
        public static Hashtable GetGambleConfig()
        {
            // Same empty-check load as the other accessors, filling the shared g_GambleConfig.
            if (g_GambleConfig.Count == 0)
            {
                Tab_GambleConfig LoadFunc = new Tab_GambleConfig();

                LoadFunc.LoadTable(g_GambleConfig);
            }
            return g_GambleConfig;
        }
        //“赌博系统配置总表”结束

        //<礼包类总配置表>
        public static Hashtable GetGiftConfig()
        {
            if (g_GiftConfig.Count == 0)
            {
                Tab_GiftConfig LoadFunc = new Tab_GiftConfig();

                LoadFunc.LoadTable(g_GiftConfig);
            }
            return g_GiftConfig;
        }
        //“礼包类总配置表”结束

        //<引导信息总配置表>
        public static Hashtable GetGuideInfoConfig()
        {
            // Guide rows load on first use. Calling InitTable first instead means the table is
            // already filled and this check skips loading.
            if (g_GuideInfoConfig.Count == 0)
            {
                Tab_GuideInfoConfig LoadFunc = new Tab_GuideInfoConfig();

                LoadFunc.LoadTable(g_GuideInfoConfig);
            }
            return g_GuideInfoConfig;
        }
        //“引导信息总配置表”结束

        //<道具类配置表>
        public static Hashtable GetItemConfig()
        {
            if (g_ItemConfig.Count == 0)
            {
                Tab_ItemConfig LoadFunc = new Tab_ItemConfig();

                LoadFunc.LoadTable(g_ItemConfig);
            }
            return g_ItemConfig;
        }
        //“道具类配置表”结束

        //<地形总配置表>
        public static Hashtable GetLandscapeConfig()
        {
            if (g_LandscapeConfig.Count == 0)
            {
                Tab_LandscapeConfig LoadFunc = new Tab_LandscapeConfig();

                LoadFunc.LoadTable(g_LandscapeConfig);
            }
            return g_LandscapeConfig;
        }
        //“地形总配置表”结束

        //<语言总配置表>
        public static Hashtable GetLanguageConfig()
        {
            // Language rows load lazily on the first call while the table is empty. After that,
            // every call returns the same shared table.
            if (g_LanguageConfig.Count == 0)
            {
                Tab_LanguageConfig LoadFunc = new Tab_LanguageConfig();

                LoadFunc.LoadTable(g_LanguageConfig);
            }
            return g_LanguageConfig;
        }
        //“语言总配置表”结束

        //<障碍物配置表>
        public static Hashtable GetObstacleConfig()
        {
            if (g_ObstacleConfig.Count == 0)
            {
                Tab_ObstacleConfig LoadFunc = new Tab_ObstacleConfig();

                LoadFunc.LoadTable(g_ObstacleConfig);
            }
            return g_ObstacleConfig;
        }
        //“障碍物配置表”结束

        //<障碍物位置表>
        public static Hashtable GetObstaclePostionConfig()
        {
            if (g_ObstaclePostionConfig.Count == 0)
            {
                Tab_ObstaclePostionConfig LoadFunc = new Tab_ObstaclePostionConfig();

                LoadFunc.LoadTable(g_ObstaclePostionConfig);
            }
            return g_ObstaclePostionConfig;
        }
        //“障碍物位置表”结束

        //<充值总表>
        public static Hashtable GetPayConfig()
        {
            // Pay rows load on first use into g_PayConfig, which GetPayConfigByID then reads.
            if (g_PayConfig.Count == 0)
            {
                Tab_PayConfig LoadFunc = new Tab_PayConfig();

                LoadFunc.LoadTable(g_PayConfig);
            }
            return g_PayConfig;
        }
        //“充值总表”结束

        //<弹窗总配置表>
        public static Hashtable GetPopupConfig()
        {
            if (g_PopupConfig.Count == 0)
            {
                Tab_PopupConfig LoadFunc = new Tab_PopupConfig();

                LoadFunc.LoadTable(g_PopupConfig);
            }
            return g_PopupConfig;
        }
        //“弹窗总配置表”结束

        //<道具总表>
        public static Hashtable GetPropsConfig()
        {
            if (g_PropsConfig.Count == 0)
            {
                Tab_PropsConfig LoadFunc = new Tab_PropsConfig();

                LoadFunc.LoadTable(g_PropsConfig);
            }
            return g_PropsConfig;
        }
        //“道具总表”结束

        //<道具位置表>
        public static Hashtable GetPropsPostionConfig()
        {
            if (g_PropsPostionConfig.Count == 0)
            {
                Tab_PropsPostionConfig LoadFunc = new Tab_PropsPostionConfig();

                LoadFunc.LoadTable(g_PropsPostionConfig);
            }
            return g_PropsPostionConfig;
        }
        //“道具位置表”结束

        //<资源加载配置表>
        public static Hashtable GetResourceLoadingConfig()
        {
            // Resource loading rows follow the same lazy rule and fill the shared static table.
            if (g_ResourceLoadingConfig.Count == 0)
            {
                Tab_ResourceLoadingConfig LoadFunc = new Tab_ResourceLoadingConfig();

                LoadFunc.LoadTable(g_ResourceLoadingConfig);
            }
            return g_ResourceLoadingConfig;
        }
        //“资源加载配置表”结束

        //<角色形象总表>
        public static Hashtable GetRoleConfig()
        {
            if (g_RoleConfig.Count == 0)
            {
                Tab_RoleConfig LoadFunc = new Tab_RoleConfig();

                LoadFunc.LoadTable(g_RoleConfig);
            }
            return g_RoleConfig;
        }
        //“角色形象总表”结束

        //<场景总配置表>
        public static Hashtable GetSceneConfig()
        {
            if (g_SceneConfig.Count == 0)
            {
                Tab_SceneConfig LoadFunc = new Tab_SceneConfig();

                LoadFunc.LoadTable(g_SceneConfig);
            }
            return g_SceneConfig;
        }
        //“场景总配置表”结束

        //<签到总配置表>
        public static Hashtable GetSignConfig()
        {
            // Last of the lazy accessors. Sign rows load when g_SignConfig is still empty.
            if (g_SignConfig.Count == 0)
            {
                Tab_SignConfig LoadFunc = new Tab_SignConfig();

                LoadFunc.LoadTable(g_SignConfig);
            }
            return g_SignConfig;
        }
        //“签到总配置表”结束
        //以上为数据表的各个属性的Get方法结束

        //<逐帧加载全部数据表>
        public System.Collections.IEnumerator InitTable()
        {
            // An instance method, but it only touches the static tables, so any TableManager
            // instance loads the same data. It does not check Count, so it also calls LoadTable on
            // tables a GetXxx call may already have filled. It must be driven as a coroutine, for
            // example through StartCoroutine, or by calling MoveNext; simply calling it runs none
            // of the body.
            Tab_BuildingConfig tBuildingConfig = new Tab_BuildingConfig();

            // A log line is written only when LoadTable reports success. A false result is silent,
            // and the coroutine carries on with the next table. The record count shown is the
            // table's Count right after the load.
            if (tBuildingConfig.LoadTable(g_BuildingConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tBuildingConfig.GetInstanceFile(), g_BuildingConfig.Count);
            }
            // Yielding null pauses until the next frame when Unity runs the coroutine. The 20
            // tables are therefore spread over 20 frames, one load per frame, instead of all
            // loading in a single frame.
            yield return null;

            Tab_ClientTableModel tClientTableModel = new Tab_ClientTableModel();

            // Same load, log and yield step as for the building table, here for the client table
            // model.
            if (tClientTableModel.LoadTable(g_ClientTableModel))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tClientTableModel.GetInstanceFile(), g_ClientTableModel.Count);
            }
            yield return null;

            Tab_ClothesConfig tClothesConfig = new Tab_ClothesConfig();

            if (tClothesConfig.LoadTable(g_ClothesConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tClothesConfig.GetInstanceFile(), g_ClothesConfig.Count);
            }
            yield return null;

            Tab_EquipConfig tEquipConfig = new Tab_EquipConfig();

            if (tEquipConfig.LoadTable(g_EquipConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tEquipConfig.GetInstanceFile(), g_EquipConfig.Count);
            }
            yield return null;

            Tab_GambleConfig tGambleConfig = new Tab_GambleConfig();

            if (tGambleConfig.LoadTable(g_GambleConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tGambleConfig.GetInstanceFile(), g_GambleConfig.Count);
            }
            yield return null;

            Tab_GiftConfig tGiftConfig = new Tab_GiftConfig();

            if (tGiftConfig.LoadTable(g_GiftConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tGiftConfig.GetInstanceFile(), g_GiftConfig.Count);
            }
            yield return null;

            Tab_GuideInfoConfig tGuideInfoConfig = new Tab_GuideInfoConfig();

            if (tGuideInfoConfig.LoadTable(g_GuideInfoConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tGuideInfoConfig.GetInstanceFile(), g_GuideInfoConfig.Count);
            }
            yield return null;

            Tab_ItemConfig tItemConfig = new Tab_ItemConfig();

            // Item rows load in their own frame. A failure here does not stop the tables that
            // follow.
            if (tItemConfig.LoadTable(g_ItemConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tItemConfig.GetInstanceFile(), g_ItemConfig.Count);
            }
            yield return null;

            Tab_LandscapeConfig tLandscapeConfig = new Tab_LandscapeConfig();

            if (tLandscapeConfig.LoadTable(g_LandscapeConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tLandscapeConfig.GetInstanceFile(), g_LandscapeConfig.Count);
            }
            yield return null;

            Tab_LanguageConfig tLanguageConfig = new Tab_LanguageConfig();

            if (tLanguageConfig.LoadTable(g_LanguageConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tLanguageConfig.GetInstanceFile(), g_LanguageConfig.Count);
            }
            yield return null;

            Tab_ObstacleConfig tObstacleConfig = new Tab_ObstacleConfig();

            if (tObstacleConfig.LoadTable(g_ObstacleConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tObstacleConfig.GetInstanceFile(), g_ObstacleConfig.Count);
            }
            yield return null;

            Tab_ObstaclePostionConfig tObstaclePostionConfig = new Tab_ObstaclePostionConfig();

            if (tObstaclePostionConfig.LoadTable(g_ObstaclePostionConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tObstaclePostionConfig.GetInstanceFile(), g_ObstaclePostionConfig.Count);
            }
            yield return null;

            Tab_PayConfig tPayConfig = new Tab_PayConfig();

            // Pay rows load here. The log shows the file name reported by GetInstanceFile and the
            // number of entries now in g_PayConfig.
            if (tPayConfig.LoadTable(g_PayConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tPayConfig.GetInstanceFile(), g_PayConfig.Count);
            }
            yield return null;

            Tab_PopupConfig tPopupConfig = new Tab_PopupConfig();

            if (tPopupConfig.LoadTable(g_PopupConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tPopupConfig.GetInstanceFile(), g_PopupConfig.Count);
            }
            yield return null;

            Tab_PropsConfig tPropsConfig = new Tab_PropsConfig();

            if (tPropsConfig.LoadTable(g_PropsConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tPropsConfig.GetInstanceFile(), g_PropsConfig.Count);
            }
            yield return null;

            Tab_PropsPostionConfig tPropsPostionConfig = new Tab_PropsPostionConfig();

            if (tPropsPostionConfig.LoadTable(g_PropsPostionConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tPropsPostionConfig.GetInstanceFile(), g_PropsPostionConfig.Count);
            }
            yield return null;

            Tab_ResourceLoadingConfig tResourceLoadingConfig = new Tab_ResourceLoadingConfig();

            if (tResourceLoadingConfig.LoadTable(g_ResourceLoadingConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tResourceLoadingConfig.GetInstanceFile(), g_ResourceLoadingConfig.Count);
            }
            yield return null;

            Tab_RoleConfig tRoleConfig = new Tab_RoleConfig();

            if (tRoleConfig.LoadTable(g_RoleConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tRoleConfig.GetInstanceFile(), g_RoleConfig.Count);
            }
            yield return null;

            Tab_SceneConfig tSceneConfig = new Tab_SceneConfig();

            if (tSceneConfig.LoadTable(g_SceneConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tSceneConfig.GetInstanceFile(), g_SceneConfig.Count);
            }
            yield return null;

            Tab_SignConfig tSignConfig = new Tab_SignConfig();

            // The last table loaded. When LoadTable returns false it is skipped without a log
            // line, like the others.
            if (tSignConfig.LoadTable(g_SignConfig))
            {
                Module.Log.LogModule.DebugLog("Load Table:{0} OK! Record({1})", tSignConfig.GetInstanceFile(), g_SignConfig.Count);
            }
            // The coroutine ends one frame after the sign table loads. A caller waiting on it
            // knows every table was attempted, not that each one succeeded.
            yield return null;

        }

        //<根据“数据表名（外源数据表）”的数据表唯一识别码（唯一索引）取数据表>
        //建筑物配置表
        public static Tab_BuildingConfig GetBuildingConfigByID(int nIdex)
        {
            // The int id is boxed and matched with Hashtable key equality, so only rows stored
            // under a boxed int with the same value are found. A key stored as the string "5" or
            // as a long 5 does not match 5. The first GetBuildingConfig call may load the table,
            // while the second finds it filled and just returns it.
            if (GetBuildingConfig().ContainsKey(nIdex))
                return GetBuildingConfig()[nIdex] as Tab_BuildingConfig;

            // An id not in the table gives null, and so does a stored value that is not a
            // Tab_BuildingConfig, through the `as` cast. Callers must check for null before use.
            return null;
        }

        //客户端数据表模型
        public static Tab_ClientTableModel GetClientTableModelByID(int nIdex)
        {
            // Same lookup rule as GetBuildingConfigByID: a boxed int key, and null when the id is
            // absent.
            if (GetClientTableModel().ContainsKey(nIdex))
                return GetClientTableModel()[nIdex] as Tab_ClientTableModel;

            return null;
        }
        //服装、服饰打包化配置表
        public static Tab_ClothesConfig GetClothesConfigByID(int nIdex)
        {
            // Looking up a clothes id loads the clothes table first if it is still empty.
            if (GetClothesConfig().ContainsKey(nIdex))
                return GetClothesConfig()[nIdex] as Tab_ClothesConfig;

            return null;
        }
        //装备-武器系列配置表
        public static Tab_EquipConfig GetEquipConfigByID(int nIdex)
        {
            if (GetEquipConfig().ContainsKey(nIdex))
                return GetEquipConfig()[nIdex] as Tab_EquipConfig;

            return null;
        }
        //赌博系统配置总表
        public static Tab_GambleConfig GetGambleConfigByID(int nIdex)
        {
            // Gamble lookup. The value is cast with `as`, so a row of another type comes back as
            // null.
            if (GetGambleConfig().ContainsKey(nIdex))
                return GetGambleConfig()[nIdex] as Tab_GambleConfig;

            return null;
        }
        //礼包类总配置表
        public static Tab_GiftConfig GetGiftConfigByID(int nIdex)
        {
            if (GetGiftConfig().ContainsKey(nIdex))
                return GetGiftConfig()[nIdex] as Tab_GiftConfig;

            return null;
        }
        //引导信息总配置表
        public static Tab_GuideInfoConfig GetGuideInfoConfigByID(int nIdex)
        {
            if (GetGuideInfoConfig().ContainsKey(nIdex))
                return GetGuideInfoConfig()[nIdex] as Tab_GuideInfoConfig;

            return null;
        }
        //道具类配置表
        public static Tab_ItemConfig GetItemConfigByID(int nIdex)
        {
            // Item lookup by int id. It goes through GetItemConfig, so it also works before
            // InitTable has run.
            if (GetItemConfig().ContainsKey(nIdex))
                return GetItemConfig()[nIdex] as Tab_ItemConfig;

            return null;
        }
        //地形总配置表
        public static Tab_LandscapeConfig GetLandscapeConfigByID(int nIdex)
        {
            if (GetLandscapeConfig().ContainsKey(nIdex))
                return GetLandscapeConfig()[nIdex] as Tab_LandscapeConfig;

            return null;
        }
        //语言总配置表
        public static Tab_LanguageConfig GetLanguageConfigByID(int nIdex)
        {
            // Language lookup. A missing id gives null, not an exception.
            if (GetLanguageConfig().ContainsKey(nIdex))
                return GetLanguageConfig()[nIdex] as Tab_LanguageConfig;

            return null;
        }
        //障碍物配置表
        public static Tab_ObstacleConfig GetObstacleConfigByID(int nIdex)
        {
            if (GetObstacleConfig().ContainsKey(nIdex))
                return GetObstacleConfig()[nIdex] as Tab_ObstacleConfig;

            return null;
        }
        //障碍物位置表
        public static Tab_ObstaclePostionConfig GetObstaclePostionConfigByID(int nIdex)
        {
            if (GetObstaclePostionConfig().ContainsKey(nIdex))
                return GetObstaclePostionConfig()[nIdex] as Tab_ObstaclePostionConfig;

            return null;
        }
        //充值总表
        public static Tab_PayConfig GetPayConfigByID(int nIdex)
        {
            // Pay lookup, returning the row object stored under the boxed int id.
            if (GetPayConfig().ContainsKey(nIdex))
                return GetPayConfig()[nIdex] as Tab_PayConfig;

            return null;
        }
        //弹窗总配置表
        public static Tab_PopupConfig GetPopupConfigByID(int nIdex)
        {
            if (GetPopupConfig().ContainsKey(nIdex))
                return GetPopupConfig()[nIdex] as Tab_PopupConfig;

            return null;
        }
        //道具总表
        public static Tab_PropsConfig GetPropsConfigByID(int nIdex)
        {
            if (GetPropsConfig().ContainsKey(nIdex))
                return GetPropsConfig()[nIdex] as Tab_PropsConfig;

            return null;
        }
        //道具位置表
        public static Tab_PropsPostionConfig GetPropsPostionConfigByID(int nIdex)
        {
            if (GetPropsPostionConfig().ContainsKey(nIdex))
                return GetPropsPostionConfig()[nIdex] as Tab_PropsPostionConfig;

            return null;
        }
        //资源加载配置表
        public static Tab_ResourceLoadingConfig GetResourceLoadingConfigByID(int nIdex)
        {
            // Resource loading lookup, with the same lazy load and null on a miss.
            if (GetResourceLoadingConfig().ContainsKey(nIdex))
                return GetResourceLoadingConfig()[nIdex] as Tab_ResourceLoadingConfig;

            return null;
        }
        //角色形象总表
        public static Tab_RoleConfig GetRoleConfigByID(int nIdex)
        {
            if (GetRoleConfig().ContainsKey(nIdex))
                return GetRoleConfig()[nIdex] as Tab_RoleConfig;

            return null;
        }
        //场景总配置表
        public static Tab_SceneConfig GetSceneConfigByID(int nIdex)
        {
            if (GetSceneConfig().ContainsKey(nIdex))
                return GetSceneConfig()[nIdex] as Tab_SceneConfig;

            return null;
        }
        //签到总配置表
        public static Tab_SignConfig GetSignConfigByID(int nIdex)
        {
            // Sign lookup. Like every ByID method here, it calls the accessor twice, and only the
            // first call can trigger a load.
            if (GetSignConfig().ContainsKey(nIdex))
                return GetSignConfig()[nIdex] as Tab_SignConfig;

            return null;
        }
    }
}
