using UnityEngine;

public class Waiter : MonoBehaviour
{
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
        // Plays the collect animation each time an order is ready, while enabled.
        ServingStation.OnOrderReady += CollectOrder;
    }
    private void OnDisable()
    {
        ServingStation.OnOrderReady -= CollectOrder;
    }
    void CollectOrder()
    {
        GetComponent<Animator>().SetTrigger("Collect");
    }
}
