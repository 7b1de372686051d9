/*
 * While an object tagged Body is in its trigger, the door shrinks to a tenth of its width and
 * moves 0.2 units right; leaving undoes both.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Body")
        {
            transform.localScale = new Vector3(.1f, 1);
            transform.position = new Vector3(transform.position.x + .2f, transform.position.y, -6);

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Body")
        {
            transform.localScale = new Vector3(1, 1);
            // Enter and exit move by the same 0.2, so a matching pair leaves x where it started.
            transform.position = new Vector3(transform.position.x - .2f, transform.position.y, -6);
        }
    }


}
