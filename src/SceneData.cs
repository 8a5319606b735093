/*
 * Loads one scene's settings from its table row and sorts the row's obstacle collection slots into
 * three overlapping difficulty lists.
 */
using JaldeLio.Table;
using System.Collections.Generic;
public class SceneData
{
	public int sceneID;
	public int difficult;
	public int landscapeID;
	public List<int> obsAndPropCollectionsEasy;
	public List<int> obsAndPropCollectionsMiddle;
	public List<int> obsAndPropCollectionsHard;
	public int groupID;
	public string switchName;
	public SceneData(int id)
	{
		this.sceneID = id;
		Tab_SceneConfig sceneConfigByID = TableManager.GetSceneConfigByID(id);
		this.difficult = sceneConfigByID.Difficult;
		this.landscapeID = sceneConfigByID.LandscapeID;
		this.obsAndPropCollectionsEasy = new List<int>();
		this.obsAndPropCollectionsMiddle = new List<int>();
		this.obsAndPropCollectionsHard = new List<int>();
		for (int i = 0; i != 4; i++)
		{
			int collectionID = sceneConfigByID.GetObstacleCollectionIDbyIndex(i);
			// -1 marks an empty slot and is skipped in every list.
			if (collectionID != -1)
			{
				this.obsAndPropCollectionsEasy.Add(collectionID);
			}
		}
		// Middle takes slots 0 to 7, sharing 0 to 3 with Easy and 4 to 7 with Hard.
		for (int j = 0; j != 8; j++)
		{
			int collectionID = sceneConfigByID.GetObstacleCollectionIDbyIndex(j);
			if (collectionID != -1)
			{
				this.obsAndPropCollectionsMiddle.Add(collectionID);
			}
		}
		// Hard takes slots 4 to 11; an ID in slot 5, say, lands in both Middle and Hard.
		for (int k = 4; k != 12; k++)
		{
			int collectionID = sceneConfigByID.GetObstacleCollectionIDbyIndex(k);
			if (collectionID != -1)
			{
				this.obsAndPropCollectionsHard.Add(collectionID);
			}
		}
		this.groupID = sceneConfigByID.SceneTypeID;
		this.switchName = sceneConfigByID.SwitchName;
	}
}
