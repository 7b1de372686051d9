/*
 * While an object tagged Body is in the trigger, moves the censor over it, 0.1 left of and 0.2
 * below the body at depth -6, and returns it to its starting spot when the body leaves.
 */
using UnityEngine;

public class Toilet : MonoBehaviour
{
    public GameObject censor;
    Sprite censorClone;
    Vector3 origPos;
    // Start is called before the first frame update
    void Start()
    {
        origPos = censor.transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Body")
        {
            censor.transform.position = collision.gameObject.transform.position;
            censor.transform.position = new Vector3(censor.transform.position.x - 0.1f, censor.transform.position.y - .2f, -6);
            
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Body")
        {
            censor.transform.position = origPos;
        }
    }

}
