using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class despawnProj : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait after each enable before destroying the object in destryed.
    /// </summary>
    public float t ; 
    public Object destryed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Runs on every enable, so re-enabling the object starts another timer.
        StartCoroutine(DeSpawnCoroutine());
    }

    IEnumerator DeSpawnCoroutine()
    {
        yield return new WaitForSeconds(t);
        Destroy(destryed);
    }
}
