/*
 * Opens a door when the player's role comes within ViewDistance along the z axis, checking every
 * 0.01 seconds from a coroutine started in Start that never ends. The door type picks the
 * animation clip and sound, and isOpened keeps the door from opening again.
 */
using System.Collections;
using UnityEngine;

public class DoorControl : MonoBehaviour
{
    private bool isOpened;

    public float ViewDistance = 5.0f;
    public DoorType doorType = DoorType.OPEN_DOWNTOUP;

    private void Start()
    {
        StartCoroutine(View(ViewDistance));
    }

    private IEnumerator View(float distance) 
    {
        while (true) 
        {
            if (PlayerCore.Role != null)
            {
                // Only the z gap counts, so a player far off to the side still triggers the door;
                // without the isOpened check the animation and sound would restart on every poll.
                if (Mathf.Abs (PlayerCore.Role.transform.position.z - this.transform.position.z) < distance && !isOpened)
                {
                    StartOpenDoor();
                }
            }
            
            yield return new WaitForSeconds (0.01f);
        }
    }

    private void StartOpenDoor()
    {
        // A door type not listed here leaves isOpened false, so the check above passes again on
        // every poll and nothing happens.
        switch(doorType)
        {
            case DoorType.OPEN_TOUP:
                animation.Play("ToUp");
                SoundManager.Instance.PlaySound("DownDoor", false, true, 1f);
                isOpened = true;
                break;
            case DoorType.OPEN_DOWNTOUP:
                animation.Play("DownToUp");
                SoundManager.Instance.PlaySound("NormalDoor", false, true, 1f);
                isOpened = true;
                break;
            case DoorType.OPEN_LEFTRIGHT:
                animation.Play("LeftAndRight");
                SoundManager.Instance.PlaySound("DoubleDoor", false, true, 1f);
                isOpened = true;
                break;
        }
    }

    private void Update()
    {
        
    }
}
