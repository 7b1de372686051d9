using UnityEngine;
using UnityEngine.UI;

public partial class Orders : MonoBehaviour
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
}
