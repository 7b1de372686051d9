/*
 * Spawns an NPC copy every spawnDelay seconds while this object lives, quits the application on
 * Escape, and offers three methods that place the burger, spaghetti and steak plate prefabs left
 * of, at, and right of plateSpawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public bool paused;
    public GameObject NPC;
    public GameObject plateSpawn;
    public GameObject[] plates;
    public float spawnDelay = 15;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    IEnumerator SpawnCoroutine()
    {

        yield return new WaitForSeconds(spawnDelay);
        SpawnNPC();
        // Each run starts the next before ending, so the waits chain: with the default 15, NPCs
        // appear at 15, 30 and 45 seconds and onward.
        StartCoroutine(SpawnCoroutine());
    }

    void SpawnNPC()
    {
        Instantiate(NPC);
    }


    public void SpawnBorgor()
    {
        Debug.Log("Burger");
        GameObject plate = Instantiate(plates[0]);
        plate.transform.position = plateSpawn.transform.position;
        // Every plate gets z of -5, so its depth is fixed whatever plateSpawn's z is.
        plate.transform.position = new Vector3(plate.transform.position.x - .5f, plate.transform.position.y, -5);
    }
    public void SpawnSpaghetti()
    {
        GameObject plate = Instantiate(plates[1]);
        plate.transform.position = plateSpawn.transform.position;
        plate.transform.position = new Vector3(plate.transform.position.x, plate.transform.position.y, -5);
    }
    public void SpawnSteak()
    {
        GameObject plate = Instantiate(plates[2]);
        plate.transform.position = plateSpawn.transform.position;
        plate.transform.position = new Vector3(plate.transform.position.x + .5f, plate.transform.position.y, -5);
    }
}
