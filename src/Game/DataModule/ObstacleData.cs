/*
 * Collects the obstacle IDs of one collection row by scanning its 20 slots in order and keeping
 * every slot that is not -1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.DataModule
{
    public class ObstacleData
    {
        public int obstacleCollectionID;
        public List<int> obstacleIDList;

        public ObstacleData(int id)
        {
            obstacleCollectionID = id;
            obstacleIDList = new List<int>();

            JaldeLio.Table.Tab_ObstacleConfig config = JaldeLio.Table.TableManager.GetObstacleConfigByID(id);

            // A row with all 20 slots at -1 yields an empty list.
            for (int i = 0; i != 20; i++)
            {
                if (config.GetObstacleIDbyIndex(i) != -1)
                {
                    obstacleIDList.Add(config.GetObstacleIDbyIndex(i));
                }
            }
        }
    }
}
