/*
 * Lets the player carry one object: the last non-static object it bumps into is remembered, and
 * Fire1 picks it up if it is under 2 units away, or drops what is carried. Pickup parents the
 * object to the player at the xCar, yCar offset with physics off; drop turns physics on and
 * unparents it.
 */
using UnityEngine;

public class PickUpContoller : MonoBehaviour
{
    public Vector3 position;
    public float speed = 0.5f;
    public Transform pickedUpBody;
    bool isCarrying;
    Transform carryingTransform;
    Rigidbody2D carryingRigidbody;
    public float xCar;
    public float yCar;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            // While something is carried, a press only drops; nothing new is picked up.
            if (!isCarrying && IsInRange(pickedUpBody))
            {
                
                PickUp(pickedUpBody);
               
            }
                
            else if (isCarrying)
            {
                    
                Drop();
                    
            }
                
        }
    }
    void FixedUpdate()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag != "static")
        {
            // Only the latest contact is kept, so the player picks up what it touched last, not
            // what is nearest.
            pickedUpBody = collision.gameObject.transform;
        }
    }

    void PickUp(Transform pickedUpTransform)
    {
        carryingRigidbody = pickedUpTransform.GetComponent<Rigidbody2D>();
        if (carryingRigidbody == null)
        {
            // An object without a Rigidbody2D is not picked up, and isCarrying stays false.
            return;
        }
        carryingRigidbody.simulated = false;

        carryingTransform = carryingRigidbody.gameObject.transform;
        carryingTransform.parent = transform;
        // PlayerController negates xCar each time the player turns, so the sign of the offset
        // depends on facing at the moment of pickup.
        carryingTransform.position = transform.position + new Vector3(xCar, yCar);
        isCarrying = true;
        // A Body picked up for the first time is marked killed, turned 90 degrees, and has its own
        // and both legs' animators switched off; later pickups skip this.
        if (carryingRigidbody.gameObject.tag == "Body" && !carryingRigidbody.gameObject.GetComponent<AI>().killed)
        {

            carryingRigidbody.gameObject.GetComponent<AI>().killed = true;
            carryingRigidbody.gameObject.transform.Rotate(0f, 0, 90);
            carryingRigidbody.gameObject.GetComponent<Animator>().enabled = false;
            carryingRigidbody.gameObject.GetComponent<AI>().L_Leg.GetComponent<Animator>().enabled = false;
            carryingRigidbody.gameObject.GetComponent<AI>().R_Leg.GetComponent<Animator>().enabled = false;
        }

    }
    void Drop()
    {
        isCarrying = false;
        if (carryingRigidbody != null)
        {
            carryingRigidbody.simulated = true;
        }
        // What was carried may have been destroyed meanwhile; then there is nothing to let go.
        if (carryingTransform != null)
        {
            carryingTransform.parent = null;
        }
    }
    private bool IsInRange(Transform otherTransform)
    {
        // Range is a distance under 2 units; nothing touched yet, or destroyed since, is out of range.
        if (otherTransform != null && Vector3.Distance(transform.position, otherTransform.position) < 2)
        {
            return true;
        }
        return false;
    }
}
