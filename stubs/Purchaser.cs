// Stand-in for the store's billing service (not the service itself): it never charges and answers
// unpaid to every purchase. A paid purchase is reached only through the game's public callbacks.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Returns whether the product was paid for: never.</summary>
    public bool BuyProductID(int productIndex)
    {
        Debug.Log("Purchaser: product " + productIndex + " not paid");
        return false;
    }
}
