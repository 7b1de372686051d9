/*
 * Hands out body parts while the player stands in its trigger: entering and leaving set canTake,
 * and each Fire2 press then spawns one bodyPart copy at the player's position and lowers parts by
 * one.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
    public string ID;
    public GameObject bodyPart;
    public int parts;
    public GameObject player;
    public bool canTake;
    // Start is called before the first frame update
    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player") ;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing spawns at zero parts; Grind adds to parts each time it takes a body.
        if (canTake && Input.GetButtonDown("Fire2") && parts > 0)
        {
            SpawnPart();
        }
    }
    void SpawnPart()
    {
        GameObject body = Instantiate(bodyPart);
        body.transform.position = player.transform.position;
        parts -= 1;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canTake = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            canTake = false;
        }
    }
}
