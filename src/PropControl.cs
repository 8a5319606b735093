/*
 * Bobs the object up and down between lowHight and height while spinning its PropLight child.
 * Start snaps it to height and doubles its scale, then starts an endless coroutine. isOrder holds
 * the current direction and flips at each end, so the first pass turns straight into a descent.
 */
using UnityEngine;
using System.Collections;

public class PropControl : MonoBehaviour {

    private GameObject PropLight;

    private TweenScale currentTweenSca;

    //Prop current height
    public float height = 0.8f;

    //Prop lowest point
    public float lowHight = 0.7f;

    //Prop's Rotation Speed
    public float RotationSpeed = 0.5f;


    //Whether the prop is currently moving up
    private bool isOrder = true;

    // Use this for initialization
    private void Start() {

        this.transform.position = new Vector3(this.transform.position.x, height, this.transform.position.z);
        this.transform.localScale = Vector3.one * 2;

        // If no child is named PropLight, FindChild returns null, the .gameObject access throws
        // and the coroutine never starts.
        PropLight = this.transform.FindChild("PropLight").gameObject;

        currentTweenSca = PropLight.GetComponent<TweenScale>();

      

        StartCoroutine(PostionAniamtion());

      
        

    }

    //To control userability to coming up and down
    private IEnumerator PostionAniamtion()
    {
        while (true)
        {
                if (isOrder)
                {
                    if (this.transform.position.y < height)
                    {
                        // Each step moves 0.004 units and then waits 0.01 seconds, so a swing from
                        // 0.7 to 0.8 takes 25 steps.
                        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.004f, this.transform.position.z);
                        yield return new WaitForSeconds(0.01f);
                    }
                }


                // The last upward step can pass height by up to 0.004, so this test uses >= rather
                // than equality.
                if (isOrder && this.transform.position.y >= height)
                {
                    isOrder = false;
                    yield return null;
                }
                else if (!isOrder && this.transform.position.y > lowHight)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 0.004f, this.transform.position.z);
                    yield return new WaitForSeconds(0.01f);
                }
                else if (!isOrder && this.transform.position.y <= lowHight)
                {
                    isOrder = true;
                    yield return null;
                }
                 
      

            // The light turns RotationSpeed degrees each loop pass, so its spin rate follows the
            // loop's timing, not elapsed time.
            PropLight.transform.Rotate(Vector3.back * RotationSpeed);

            yield return null;
        }

    }


    
}
