/*
 * Takes in objects tagged Body. On a 2D trigger it destroys the body and plays the blood particles
 * for each entry in scores, then restocks every crate: one part for Belly and for unrecognised
 * IDs, one or two for Leg and Arm. The 3D trigger and collision handlers instead raise and log
 * each ScoreKeeping count.
 */
using UnityEngine;

public class Grind : MonoBehaviour
{
    public ScoreKeeping[] scores;
    public GameObject destroyd;
    public Crate[] crates;
    public ParticleSystem bloodParticles;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void destObj() {
        float sideDiff = Mathf.Abs(gameObject.transform.position.x - destroyd.transform.position.x);
        float heightDiff = Mathf.Abs(gameObject.transform.position.y - destroyd.transform.position.y);
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("collision");
        if (other.tag == "Body")
        {
            foreach (ScoreKeeping score in scores)
            {
                // Each ScoreKeeping number rises by one per body, then print logs its object's
                // name with the new value.
                score.number++;
                score.print();

                Debug.Log("We Grinding");
                Destroy(other.gameObject);

            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collision");
        if (collision.tag == "Body")
        {
            foreach (ScoreKeeping score in scores)
            {

                Debug.Log("We Grinding");
                Destroy(collision.gameObject);
                bloodParticles.Play();
            }
            // The crate loop runs after the scores loop, not inside it, so each body restocks each
            // crate once.
            foreach(Crate crate in crates)
            {
                if(crate.ID == "Belly")
                {
                    crate.parts++;
                }
                else if (crate.ID == "Leg")
                {
                    // The int overload excludes the upper bound, so this adds 1 or 2.
                    crate.parts += Random.RandomRange(1, 3);
                }
                else if (crate.ID == "Arm")
                {
                    crate.parts += Random.RandomRange(1, 3);
                }
                else
                {
                    // Any other ID gets one part, the same as Belly.
                    crate.parts++;
                }
                
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Body")
        {
            foreach (ScoreKeeping score in scores)
            {
                score.number++;
                score.print();

                Debug.Log("We Grinding");
                Destroy(collision.gameObject);
            }
        }
    }

}
