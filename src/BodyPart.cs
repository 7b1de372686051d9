using UnityEngine;
using UnityEngine.AI;

public class BodyPart : MonoBehaviour
{
    public string ID;
    public Sprite sprite;
    public bool isAdded;
    void Start()
    {
        // Every new part starts as not yet added.
        isAdded = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
