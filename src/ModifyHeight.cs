/*
 * Snaps the object's y position to FixedHeight once at start and keeps its x and z.
 */
using UnityEngine;

public class ModifyHeight : MonoBehaviour 
{
    public float FixedHeight;

	void Start () 
    {
        transform.position = new Vector3(transform.position.x,FixedHeight,transform.position.z);
	}

	void Update () 
    {
	
	}
}
