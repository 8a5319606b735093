using UnityEngine;

/// <summary>
/// Turns the camera toward focusTarget during an attack. With isReduction it turns back to
/// OriginRotation; RotationTime after rotationStartTime it settles there and disables itself.
/// </summary>
public class FocusLookAt : MonoBehaviour {

	public Transform focusTarget;
	public Quaternion OriginRotation = Quaternion.identity;		//攻击前的镜头角度
	public float RotationTime = 1.0f;
	public float RotateSpeed = 10.0f;			//每秒插值速度，足够大时即刻对准（Slerp 截到 1）
	public bool isReduction = false;			//是否还原镜头角度
	public float rotationStartTime;

	void LateUpdate () {
		if (isReduction)
		{
			transform.rotation = Quaternion.Slerp (transform.rotation, OriginRotation, RotateSpeed * Time.deltaTime);
			if (Time.time - rotationStartTime >= RotationTime)
			{
				transform.rotation = OriginRotation;
				isReduction = false;
				enabled = false;
			}
		}
		else if (focusTarget != null)
		{
			Quaternion wantedRotation = Quaternion.LookRotation (focusTarget.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, RotateSpeed * Time.deltaTime);
		}
	}
}
