using UnityEngine;

/// <summary>
/// In-app purchasing. There is no store here (stand-in for the platform billing service): the
/// store opens with no products, so nothing is ever bought or paid.
/// </summary>
public class IAPManager : MonoBehaviour
{
    public static IAPManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void InitializePurchasing()
    {
        Debug.Log("IAP: no store available, no product can be bought");
    }
}
