using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServingStation : MonoBehaviour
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
    void AddOrder()
    {
        // Puts a random dish of the menu into the next free slot.
        orders[numberOfOrders] = menu[Random.RandomRange(0, menu.Length)];
        numberOfOrders++;
        OnListChange?.Invoke(orders);
    }

    /// <summary>
    /// A ready dish that an open order asks for fills the first such order: later orders move up
    /// one and the plate is gone. Any other dish is left where it is.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Food food = collision.GetComponent<Food>();
        if (food == null || !food.isReady)
        {
            return;
        }
        for (int i = 0; i < numberOfOrders; i++)
        {
            if (orders[i].ID == food.ID)
            {
                for (int j = i; j < numberOfOrders - 1; j++)
                {
                    orders[j] = orders[j + 1];
                }
                numberOfOrders--;
                orders[numberOfOrders] = null;
                Destroy(food.gameObject);
                OnOrderReady?.Invoke();
                OnListChange?.Invoke(orders);
                return;
            }
        }
    }
}
