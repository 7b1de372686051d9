using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ServingStation : MonoBehaviour
{
    public int maxOrderLength = 10;
    [SerializeField] private int numberOfOrders = 0;
    private float orderAddTimeDelay = 10f;

    public Food[] menu;
    public Food[] orders;
    public delegate void OrderListChange(Food[] orderList);
    public delegate void OrderReady();
    public static event OrderReady OnOrderReady;
    public static event OrderListChange OnListChange;
    // Start is called before the first frame update
    void Start()
    {
        // Orders have a fixed capacity of maxOrderLength.
        orders = new Food[maxOrderLength];
        StartCoroutine(AddOrderCoroutine());
    }
    /// <summary>
    /// Every 10 seconds adds an order if there is room, then reschedules itself.
    /// </summary>
    IEnumerator AddOrderCoroutine()
    {
        yield return new WaitForSeconds(orderAddTimeDelay);
        if(numberOfOrders < maxOrderLength)
        {
            AddOrder();
        }
        StartCoroutine(AddOrderCoroutine());
    }
}
