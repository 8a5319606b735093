/*
 * Places an obstacle at height ObsHigh and then spins it about its local x axis every 0.01
 * seconds. While the player's role is within ViewDistance along z, it also pushes the obstacle
 * forward with a rigidbody force.
 */
using System.Collections;
using UnityEngine;

public class ObsMoveControl : MonoBehaviour 
{
    public float ObsHigh;
    public float ObsMoveSpeed;
    public float ObsRotationSpeed;
    public float ViewDistance;

    private bool isStartMove = false;

    void Start() 
    {
        transform.position = new Vector3(transform.position.x,ObsHigh,transform.position.z);

        StartCoroutine(View(ViewDistance));
    }

    private IEnumerator View(float distance) 
    {
        while (true) 
        {
            // The rotation is applied per poll and not scaled by time, so the actual spin rate
            // depends on the poll rate.
            transform.Rotate(Vector3.right * ObsRotationSpeed);

            if (PlayerCore.Role != null)
            {
                if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) < distance)
                {
                    StartMove();
                }
            }
            
            yield return new WaitForSeconds (0.01f);
        }
    }

    void Update() 
    {
        
    }

    private void StartMove()
    {
        // The force is added on every poll while in range, so speed keeps building as long as the
        // player stays near.
        this.rigidbody.AddForce(Vector3.forward * ObsMoveSpeed);
    }
}
