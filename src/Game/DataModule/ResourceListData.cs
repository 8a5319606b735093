/*
 * Copies one resource loading row from the table by ID: the path, the name and whether to preload,
 * where only a PreLoad value of 1 counts as true.
 */
using UnityEngine;

namespace Game.DataModule
{
    public class ResourceListData
    {
        public int resourceID;
        public string resourceParh;
        public string resourceName;
        public bool isPreLoad;

        public ResourceListData(int id)
        {
            resourceID = id;
            JaldeLio.Table.Tab_ResourceLoadingConfig config =
                JaldeLio.Table.TableManager.GetResourceLoadingConfigByID(id);

            resourceParh = config.ResourcePath;
            resourceName = config.ResourceName;
            isPreLoad = config.PreLoad == 1;
        }
    }
}
