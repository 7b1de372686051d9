/*
 * Reads raw movement axes each frame, sets the walking or idle trigger on both leg animators,
 * flips the player by negating its x scale when direction changes, and applies the input as
 * velocity in FixedUpdate.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 1;
    public float horizontal;
    public float vertical;
    Rigidbody2D body;
    public Animator leftLeg;
    public Animator rightLeg;
    bool flipped;
    PickUpContoller pickUpContoller;
    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        pickUpContoller = GetComponent<PickUpContoller>();
    }

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");

        if (horizontal != 0 || vertical != 0)
        {
            leftLeg.SetTrigger("Walking");
            rightLeg.SetTrigger("Walking");
        }
        if (horizontal == 0 && vertical == 0)
        {
            leftLeg.SetTrigger("Idle");
            rightLeg.SetTrigger("Idle");
        }

        if (horizontal > 0.0f)
        {
            // flipped marks facing right, so the scale and the pickup controller's xCar are
            // negated once per turn rather than every frame the key is held.
            if (!flipped)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y);
                pickUpContoller.xCar = -pickUpContoller.xCar;

            }
            flipped = true;
        }

        if (horizontal < 0.0f)
        {
            if (flipped)
            {
                pickUpContoller.xCar = -pickUpContoller.xCar;
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y);
            }
            flipped = false;
        }
    }
    void FixedUpdate()
    {
        // On keys the raw axes are -1, 0 or 1, so a diagonal moves at speed on each axis, about
        // 1.41 times speed overall.
        body.velocity = new Vector2(horizontal * speed, vertical * speed);
        
    }
}
