using UnityEngine;

/// <summary>
/// Camera follow for the run. The role runs toward negative z, so the camera sits distance units
/// behind the target on the positive side, height above it. The role's states switch the modes.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 9.0f;
	public float height = 3.0f;

	//固定高度：跑动时镜头不随跳跃起伏，高度为 height；飞行、攻击、被抓时跟随目标高度
	public bool isUsingFixed = true;
	//看向目标：死亡、攻击时镜头转向角色
	public bool isNeedLookAt = false;
	//平滑跟随：被巨人抓住时镜头缓缓移到手上
	public bool isNeedSmooth = false;

	public float LengthDamping = 2.0f;		//距离变化的阻尼
	public float heightDamping = 2.0f;
	public float followDamping = 5.0f;

	private float currentDistance;

	void Start () {
		currentDistance = distance;
	}

	void LateUpdate () {
		if (target == null)
		{
			return;
		}
		// A new distance (far for the giant form, near for a catch) is reached gradually.
		currentDistance = Mathf.Lerp (currentDistance, distance, LengthDamping * Time.deltaTime);

		float wantedHeight = isUsingFixed ? height : target.position.y + height;
		float wantedZ = target.position.z + currentDistance;

		if (isNeedSmooth)
		{
			transform.position = new Vector3 (Mathf.Lerp (transform.position.x, target.position.x, followDamping * Time.deltaTime),
			                                   Mathf.Lerp (transform.position.y, wantedHeight, followDamping * Time.deltaTime),
			                                   Mathf.Lerp (transform.position.z, wantedZ, followDamping * Time.deltaTime));
		}
		else
		{
			// Along the run the camera keeps exact pace; lane changes and height changes are eased.
			transform.position = new Vector3 (Mathf.Lerp (transform.position.x, target.position.x, followDamping * Time.deltaTime),
			                                   Mathf.Lerp (transform.position.y, wantedHeight, heightDamping * Time.deltaTime),
			                                   wantedZ);
		}

		if (isNeedLookAt)
		{
			transform.LookAt (target.position);
		}
	}
}
