using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


/// <summary>
/// Sets up Unity Purchasing with three consumable products and turns each completed purchase into a
/// Rewarded event carrying a cash amount. Store results arrive through the IStoreListener methods.
/// </summary>
public class IAPDirector : MonoBehaviour, IStoreListener {
    public delegate void Action(int value);
    /// <summary>
    /// The empty handler means the event has a target even before anyone subscribes.
    /// </summary>
    public static event Action Rewarded = (int a) => {};


    public static IAPDirector Instance { get; private set; }

    public IStoreController m_StoreController;          // The Unity Purchasing system.
    public IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// These ids are also the general product ids given to AddProduct and matched in BuyConsumable
    /// and RewardForProduct.
    /// </summary>
    private static string kAndroidInapp1 = "grandstuntauto1.iap1";
    private static string kAndroidInapp2 = "grandstuntauto1.iap2";
    private static string kAndroidInapp3 = "grandstuntauto1.iap3";
    private static string kiOSInapp1 = "com.unity3d.test.services.purchasing.consumable";
    private static string kiOSInapp2 = "com.unity3d.test.services.purchasing.consumable";
    private static string kiOSInapp3 = "com.unity3d.test.services.purchasing.consumable";

    private int rewardingValue;

	private void Awake()
	{
		// Set on every Awake, so the last IAPDirector to wake is the one other scripts reach.
		Instance = this;
	}

    void Start() {
        // If we haven't set up the Unity Purchasing reference
        if (!IsInitialized())
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    
    
    /// <summary>
    /// Can be called again after OnInitializeFailed. After a successful start the guard below makes
    /// it a no-op.
    /// </summary>
    public void InitializePurchasing() {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        Debug.Log("Inapp Initialize");
        // Create a builder, first passing in a suite of Unity provided stores.
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        // The first argument is the general id used in code. The IDs table maps it to each store's
        // own id.
        builder.AddProduct(
            kAndroidInapp1, 
            ProductType.Consumable, 
            new IDs(){
                { 
                    kAndroidInapp1, 
                    GooglePlay.Name 
                },
                { 
                    kiOSInapp1,
                    AppleAppStore.Name 
                },
            }
        );
        builder.AddProduct(
            kAndroidInapp2, 
            ProductType.Consumable, 
            new IDs(){
                { 
                    kAndroidInapp2, 
                    GooglePlay.Name 
                },
                { 
                    kiOSInapp2,
                    AppleAppStore.Name 
                },
            }
        );
        builder.AddProduct(
            kAndroidInapp3, 
            ProductType.Consumable, 
            new IDs(){
                { 
                    kAndroidInapp3, 
                    GooglePlay.Name 
                },
                { 
                    kiOSInapp3,
                    AppleAppStore.Name 
                },
            }
        );
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Only here do both references become set, which is what IsInitialized checks.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    private bool IsInitialized() {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Indexes 0, 1 and 2 map to the three shop items, and any other index does nothing. The cash
    /// actually granted is decided in ProcessPurchase from the product id.
    /// </summary>
    public void BuyConsumable(int iapIndex) {
        switch(iapIndex){
            case 0:
                rewardingValue = PersistentPricesData.FIRST_SHOP_ITEM_CASH;
                BuyProductID(kAndroidInapp1);
                break;
            case 1:
                rewardingValue = PersistentPricesData.SECOND_SHOP_ITEM_CASH;
                BuyProductID(kAndroidInapp2);
                break;
            case 2:
                rewardingValue = PersistentPricesData.THIRD_SHOP_ITEM_CASH;
                BuyProductID(kAndroidInapp3);
                break;
        }
    }


    /// <summary>
    /// Every failure is only logged. Nothing is reported back to the caller.
    /// </summary>
    void BuyProductID(string productId) {
        try {
            // If Purchasing has been initialized ...
            if (IsInitialized()) {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase) {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (System.Exception e) {
            // ... report any unexpected error while starting the purchase.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
            });
        }
        // Otherwise ...
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Cash is granted before Complete is returned. Once Complete is returned, the store treats the
    /// purchase as finished and does not deliver it again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        // A consumable product has been purchased by this user.
        int reward = RewardForProduct(args.purchasedProduct.definition.id);
        // A product id not matched in RewardForProduct gives 0 and raises no event.
        if (Rewarded != null && reward > 0)
        {
            Rewarded(reward);
        }
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Example: the second item gives 20000, which PersistentPlayerData also uses as the no-ads
    /// threshold.
    /// </summary>
    private int RewardForProduct(string productId) {
        if (productId == kAndroidInapp1) return PersistentPricesData.FIRST_SHOP_ITEM_CASH;
        if (productId == kAndroidInapp2) return PersistentPricesData.SECOND_SHOP_ITEM_CASH;
        if (productId == kAndroidInapp3) return PersistentPricesData.THIRD_SHOP_ITEM_CASH;
        return 0;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
