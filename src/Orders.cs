using UnityEngine;
using UnityEngine.UI;

public class Orders : MonoBehaviour
{
    public GameObject[] Banners;

    private void OnEnable()
    {
        // Refreshes the order UI whenever the serving station's order list changes.
        ServingStation.OnListChange += UpdateOrderUI;
    }
    private void OnDisable()
    {
        ServingStation.OnListChange -= UpdateOrderUI;
    }
    /// <summary>
    /// Banner i shows the dish of order i; a banner with no order is hidden.
    /// </summary>
    void UpdateOrderUI(Food[] orderList)
    {
        for (int i = 0; i < Banners.Length; i++)
        {
            bool hasOrder = i < orderList.Length && orderList[i] != null;
            Banners[i].SetActive(hasOrder);
            if (hasOrder)
            {
                Banners[i].GetComponent<Image>().sprite = orderList[i].sprite;
            }
        }
    }
}
