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
        float heightDiff = Mathf.Abs(gameObject.transform.position.y - destroyd.transform.position.y); ;
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("collision");
        if (other.tag == "Body")
        {
            foreach (ScoreKeeping grind in scores)
            {
                // This 3D handler increments each score, and destroys the other object on every
                // pass through the loop.
                grind.number++;
                grind.print();

                Debug.Log("We Grinding");
                Destroy(other.gameObject);

            }
        }
    }
    /// <summary>
    /// The 2D handler destroys the body, plays the particles once per score entry, and refills the
    /// crates.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collision");
        if (collision.tag == "Body")
        {
            foreach (ScoreKeeping grind in scores)
            {

                Debug.Log("We Grinding");
                Destroy(collision.gameObject);
                bloodParticles.Play();
            }
            foreach(Crate crate in crates)
            {
                if(crate.ID == "Belly")
                {
                    crate.parts++;
                }
                if (crate.ID == "Leg")
                {
                    // The int overload excludes the upper bound, so this always adds 1.
                    crate.parts += Random.RandomRange(1, 2);
                }
                // This if/else stands apart from the Belly and Leg checks, so Belly and Leg crates
                // also take the else branch and gain one more part.
                if (crate.ID == "Arm")
                {
                    crate.parts += Random.RandomRange(1, 2);
                }
                else
                {
                    crate.parts++;
                }
                
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Body")
        {
            foreach (ScoreKeeping grind in scores)
            {
                grind.number++;
                grind.print();

                Debug.Log("We Grinding");
                Destroy(collision.gameObject);
            }
        }
    }

}
