/*
 * Copies one obstacle placement row from the table by ID: the model name, the position index, and
 * X and Z, where X is a float and Z an int.
 */
using UnityEngine;

namespace Game.DataModule
{
    public class ObstaclePositionData
    {
        public int obstacleID;
        public string obstacleModel;
        public int obs_posIndex;
        public float obs_posX;
        public int obs_posZ;

        public ObstaclePositionData(int id)
        {
            this.obstacleID = id;
            JaldeLio.Table.Tab_ObstaclePostionConfig config =
                JaldeLio.Table.TableManager.GetObstaclePostionConfigByID(id);

            this.obstacleModel = config.ObsModel;
            this.obs_posIndex = config.ObsPosIndex;
            this.obs_posX = config.ObsPosX;
            this.obs_posZ = config.ObsPosZ;
        }
    }
}
