using UnityEngine;

public class TriggerContent : MonoBehaviour {

    //To cantain colliderstyle
    public ColliderStyle currentStyle;

    void Start()
    {

    }



    //To confirm that it collides with player and then update UI's Info by using message pattern
    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Equals("CoinCollection"))
        {

            // The pickup is broadcast before the object is hidden. An "Accelerator" stays active
            // and reports again on every entry.
            Messenger.Broadcast<ColliderStyle>("Collider Event", currentStyle); 

            //If current gameobject's tag was "Accelerator",then it can't disapear since its animaton was necessary
            if (!gameObject.tag.Equals("Accelerator"))
            {
                MakeDisapear();
            }

        }
    }

    //To make current gameobject disapear
    private void MakeDisapear()
    {
        gameObject.SetActive(false);
    }
}
