/*
 * Jitters the camera on y and z while a shake impulse is above zero. It passes the end of the
 * opening camera animation on to CamAniCallBack, and parents any hit scarecrow it touches so the
 * scarecrow slips off with the camera. setCameraShakeImpulseValue sets the impulse, and
 * shakeCamrea decays it each FixedUpdate.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public delegate void CameraAnimationCallBack();
    public CameraAnimationCallBack CamAniCallBack;

    private float fCameraShakeImpulse;

    // Use this for initialization
    void Start()
    {
        fCameraShakeImpulse = 0f;
    }

    void FixedUpdate()
    {
        if (fCameraShakeImpulse > 0)
        {
            shakeCamrea();
        }
    }

    public void OnStartCameraAnimationFinished()
    {
        if (CamAniCallBack != null)
        {
            CamAniCallBack();
        }
    }

    /// <summary>
    /// Codes 1 to 8 pick a preset amplitude; any other value leaves the current impulse unchanged.
    /// </summary>
    public void setCameraShakeImpulseValue(int iShakeValue)
    {
        if (iShakeValue == 1)//normal
        {
            fCameraShakeImpulse = 1.0f;
        }
        else if (iShakeValue == 2)//catch
        {
            fCameraShakeImpulse = 2.0f;
        }
        else if (iShakeValue == 3)//catching
        {
            fCameraShakeImpulse = 1.3f;
        }
        else if (iShakeValue == 4)//knock
        {
            fCameraShakeImpulse = 1.5f;
        }
        else if (iShakeValue == 5)//kockbarrel
        {
            fCameraShakeImpulse = 1.3f;
        }
        else if (iShakeValue == 6)//soft
        {
            fCameraShakeImpulse = 0.1f;
        }
        else if (iShakeValue == 7)// middle
        {
            fCameraShakeImpulse = 0.3f;
        }
        else if (iShakeValue == 8)//hight
        {
            fCameraShakeImpulse = 0.5f;
        }
    }

    void shakeCamrea()
    {
        // x is left alone, while y and z each move by a random amount within plus or minus the
        // impulse. The offsets add to the current position, so they build up from frame to frame.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + Random.Range(-fCameraShakeImpulse, fCameraShakeImpulse), this.transform.position.z + Random.Range(-fCameraShakeImpulse, fCameraShakeImpulse));

        // The impulse loses 4 times deltaTime of itself each step. With a step of 0.02 and an
        // impulse of 1.0 it becomes 0.92, about 8% less per step, until it falls below 0.01 and is
        // set to zero.
        fCameraShakeImpulse -= Time.deltaTime * fCameraShakeImpulse * 4.0f;
        if (fCameraShakeImpulse < 0.01f)
        {
            fCameraShakeImpulse = 0;
        }
    }

    //if player to catch the scarecrow!
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Baubles"))
        {
            ScarecrowControl scarecrowControl = collider.gameObject.GetComponent<ScarecrowControl>();
            if (scarecrowControl != null && scarecrowControl.bIsHit)
            {
                collider.gameObject.transform.parent = this.transform;
                scarecrowControl.SlipOff();
            }
        }
    }
}
