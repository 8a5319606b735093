/*
 * Replaces the base start step with a poll every 0.01 seconds for a target within fViewDistance
 * along z, which sets bIsSee and calls Findyou each time the target is in range. Because the
 * override does not call the base method, vPosAdjustment is not applied.
 */
using System.Collections;
using UnityEngine;

public class MoveableObstacleControl : ObstacleControl
{
	public float fViewDistance;
	[HideInInspector]
	public bool bIsSee = false;
	
	public Transform target;
	
	protected override void InitObstacle()
	{
		StartCoroutine(View(fViewDistance));
	}
	
	private IEnumerator View(float dis)
	{
		while (true)
		{
			if (target != null)
			{
				if (Mathf.Abs (target.position.z - this.transform.position.z) < dis)
				{
					Findyou();
					bIsSee = true;
				}
			}
			
			yield return new WaitForSeconds (0.01f);
		}
	}
	
	private void Findyou()
	{
	}
}
