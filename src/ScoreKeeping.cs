using UnityEngine;

public class ScoreKeeping : MonoBehaviour
{
    public float number;
    public string name;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void print()
    {
        // Logs the object name followed by the count.
        name = gameObject.name;
        Debug.Log(name + number);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
