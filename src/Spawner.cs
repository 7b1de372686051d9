/*
 * Keeps spawning one of three spawnHolders prefabs at its own position: each coroutine run waits a
 * random time between minTime and maxTime and picks a prefab, and the spawn method it calls starts
 * the next run, so one wait is pending at a time. Each spawn raises score, which Update logs every
 * frame, and plays audi when it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [UnityEngine.Range(0.5f, 5)]
    public float maxTime = 3;
    [UnityEngine.Range(0.5f, 3f)]
    public float minTime = 2;
    private float waitTime = 1;
    System.Random r = new System.Random();
    public Vector3 rotationZ = new Vector3(0, 0, -90);
    public Vector3 rotationY = new Vector3(0, 0, 0);
    public Vector3 rotationX = new Vector3(0, 0, 0);
    public GameObject spawners;
    public int derp;
    public AudioSource audi;

    private float t;
    public int score; 
    private void Start()
    {
        StartCoroutine(SpawnCoroutine());
    }

    private void Update()
    {
        Debug.Log(score);
    }

    private void spawn1()
    {
        GameObject b = Instantiate(spawnHolders[0]);
        b.transform.position = gameObject.transform.position;
        // spawn1 and spawn2 turn the copy by rotationZ, -90 degrees about z by default, while
        // spawn3 uses rotationY.
        b.transform.Rotate(rotationZ);
        b.SetActive(true);
        StartCoroutine(SpawnCoroutine());
        score++;
    }

    private void spawn2()
    {
        GameObject b = Instantiate(spawnHolders[1]);
        b.transform.position = gameObject.transform.position;
        b.transform.Rotate(rotationZ);
        b.SetActive(true);
        StartCoroutine(SpawnCoroutine());
        score++;
    }
    private void spawn3()
    {
        GameObject b = Instantiate(spawnHolders[2]);
        b.transform.position = gameObject.transform.position;
        b.transform.Rotate(rotationY);
        b.SetActive(true);
        StartCoroutine(SpawnCoroutine());
        score++;
    }
    IEnumerator SpawnCoroutine()
    {

        // The float overload includes both ends, so with the defaults each wait falls between 2
        // and 3 seconds.
        var waitTime = Random.Range(minTime, maxTime);
        yield return new WaitForSeconds(waitTime);
        // r.Next(1, 4) returns 1, 2 or 3, choosing spawn1, spawn2 or spawn3.
        float rand = r.Next(1, 4);
        if(rand == 1 || rand == 4)
        {
            spawn1();
            if(audi != null)
            {
                audi.Play();
            }
            
        }
        else if (rand == 2)
        {
            spawn2();
            if (audi != null)
            {
                audi.Play();
            }
        }
        else if (rand == 3)
        {
            spawn3();
            if (audi != null)
            {
                audi.Play();
            }
        }
    }
    public GameObject[] spawnHolders;
}
