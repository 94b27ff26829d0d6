/*
 * Keeps one persistent instance that registers the coin packs with Unity IAP at Start and relays
 * the store's callbacks. Purchase stores the caller's event and asks the controller to buy, and
 * ProcessPurchase later invokes the last stored event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

/// <summary>
/// Persistent handler of the coin packs; index 0..3 of _productIds is the 500, 2000, 5500 and
/// 10000 coin pack. The caller's event runs only when the store reports the purchase done.
/// </summary>
public class PurchaseInappHandler : MonoBehaviour, IStoreListener
{
    public static PurchaseInappHandler mInstance;

    public string[] _productIds = { "coin500", "coin2000", "coin5500", "coin10000" };

    private IStoreController storeController;
    private UnityEvent onSuccessEvent;

    void Awake()
    {
        // A second copy, such as one from reloading its scene, destroys itself, so mInstance keeps
        // the first one and its store connection.
        if (mInstance)
        {
            Destroy(gameObject);
            return;
        }

        mInstance = this;

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in _productIds)
            builder.AddProduct(id, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void Purchase(UnityEvent onSuccessEvent, int index)
    {
        // Only the latest event is kept, so a second Purchase made before the store answers
        // replaces the first event.
        this.onSuccessEvent = onSuccessEvent;
        // Needs OnInitialized to have set storeController, and an index from 0 to 3.
        storeController.InitiatePurchase(_productIds[index]);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializationFailed(InitializationFailureReason error)
    {
        print("OnInitializationFailed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        print("ProcessPurchase: " + e.purchasedProduct.definition.id);
        onSuccessEvent.Invoke();
        // Complete tells the store the consumable has been delivered.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        print("OnPurchaseFailed: " + product.definition.id + ", " + reason);
    }
}
