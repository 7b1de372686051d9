/*
 * Destroys any object tagged BodyPart or Food that enters its 2D trigger; other tags pass through
 * untouched.
 */
using UnityEngine;

public class Bin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "BodyPart" || collision.tag == "Food")
        {
            Destroy(collision.gameObject);
            Debug.Log("Its in the trash");
        }
    }
    
}
