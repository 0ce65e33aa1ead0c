/*
 * Runs in-app purchases through Unity IAP as a persistent singleton. Init registers the product
 * IDs with the store and starts asynchronous initialization; OnInitialized stores the controller
 * and extension provider in static fields, and the static entry points check IsInitialized before
 * using them. Buy starts a purchase, the store answers through ProcessPurchase or
 * OnPurchaseFailed, and ProcessPurchase validates the receipt before BuySuccess credits gems,
 * coins or VIP to GameManager and saves the game through SaveGameController.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class InappController : MonoBehaviour, IStoreListener
{
    static InappController singleton;

    static bool created;

    /// <summary>
    /// Static so Buy, RestorePurchases and IsInitialized work without an instance; they stay null
    /// until OnInitialized runs.
    /// </summary>
    public static IStoreController m_StoreController;
    public static IExtensionProvider m_StoreExtensionProvider;

    public static string leaderBoardID = "YOUR_LEADERBOARD_ID";
    //khai báo mua gói cược
    public const string item_100diamond = "com.welritec.sword.warrior.100diamonds";
    /// <summary>
    /// Each ID must match the product configured in the store and a case in BuySuccess, which maps
    /// it to the amount credited.
    /// </summary>
    public const string item_600diamond = "com.welritec.sword.warrior.600diamonds";
    public const string item_1300diamond = "com.welritec.sword.warrior.1300diamonds";
    public const string item_2800diamond = "com.welritec.sword.warrior.2800diamonds";
    public const string item_6000diamond = "com.welritec.sword.warrior.6000diamonds";

    public const string item_70000gold = "com.welritec.sword.warrior.70000golds";
    public const string item_400000gold = "com.welritec.sword.warrior.400000golds";
    public const string item_900000gold = "com.welritec.sword.warrior.900000golds";
    public const string item_2100000gold = "com.welritec.sword.warrior.2100000golds";
    public const string item_4500000gold = "com.welritec.sword.warrior.4500000golds";

    public const string item_Vip = "com.welritec.sword.warrior.vip";

    // Use this for initialization
    void Awake()
    {

        // A second instance, such as one from reloading the scene that holds this object, destroys
        // itself so only the first keeps receiving store callbacks.
        if (singleton != null)
        {
            Destroy(gameObject);
            return;
        }

        singleton = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Checks only the controller; Init repeats the full IsInitialized check.
        if (m_StoreController == null)
        {
            Init();
        }
    }

    public void Init()
    {
        if (IsInitialized())
        {
            return;
        }

        // Consumables can be bought repeatedly; the VIP product is non-consumable, so the store
        // keeps it as owned and it can be restored.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(item_100diamond, ProductType.Consumable);
        builder.AddProduct(item_600diamond, ProductType.Consumable);
        builder.AddProduct(item_1300diamond, ProductType.Consumable);
        builder.AddProduct(item_2800diamond, ProductType.Consumable);
        builder.AddProduct(item_6000diamond, ProductType.Consumable);

        builder.AddProduct(item_70000gold, ProductType.Consumable);
        builder.AddProduct(item_400000gold, ProductType.Consumable);
        builder.AddProduct(item_900000gold, ProductType.Consumable);
        builder.AddProduct(item_2100000gold, ProductType.Consumable);
        builder.AddProduct(item_4500000gold, ProductType.Consumable);
        builder.AddProduct(item_Vip, ProductType.NonConsumable);

        // Initialization is asynchronous: its outcome arrives in OnInitialized or
        // OnInitializeFailed on this object.
        UnityPurchasing.Initialize(this, builder);
    }

    public static bool _isInit;
    public static bool IsInitialized()
    {
        // Both references are needed: Buy uses the controller and RestorePurchases the extension
        // provider.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        
    }

    /// <summary>
    /// Only logs; the static references stay null, so later Buy calls log that the store is not
    /// initialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public static void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring runs only on iOS and macOS players; restored transactions are delivered
        // through ProcessPurchase like new purchases.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The success message is shown whatever the result flag reports.
            apple.RestoreTransactions(result =>
            {
                new MobileNativeMessage("Successful", "Your in-app purchases restore completed!");
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, " +
                          "no purchases available to restore.");//Đã khôi phục xong tất cả các mặt hàng có thể khôi phục được!   
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " +
                      Application.platform);
        }
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Starts true so that only an IAPSecurityException from Validate marks the purchase
        // invalid; other exceptions are not caught here.
        var validPurchase = true;
        
        // Checks receipts against the store keys in GooglePlayTangle and AppleTangle and against
        // this app's bundle identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
                                                      AppleTangle.Data(), Application.identifier);
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            validPurchase = false;
        }


        // Only a validated receipt credits the player, keyed by the product ID from its
        // definition.
        if (validPurchase)
        {
            BuySuccess(e.purchasedProduct.definition.id);
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                new MobileNativeMessage("Không thành công!", "Có vẻ bạn đang cố gắng thanh toán bằng một phương thức không hợp lệ!!!");
            }
            else
            {
                new MobileNativeMessage("Error", "Payment failed!");
            }
        }

        // Complete is returned in both branches, telling the store the transaction is finished so
        // it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId,
                    failureReason));//Mua hàng không thành công
    }

    public static void Buy(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an ID not registered in Init; that case and an unavailable
            // product only log.
            Product product = m_StoreController.products.WithID(productId);

            if ((product != null) && (product.availableToPurchase))
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));//Mua ngay hàng
                // Asynchronous: the result arrives later through ProcessPurchase or
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Performs the same steps as Buy, so it also starts a new purchase of the product.
    /// </summary>
    public static void ConsumedProduct(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if ((product != null) && (product.availableToPurchase))
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through
                // ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    static void BuySuccess(string inAppID)
    {
        // Example: with totalGem at 50, the 600-diamond product raises it to 650. An ID matching
        // no case credits nothing but still saves.
        switch (inAppID)
        {
            case item_100diamond:
                GameManager.totalGem += 100;
                break;
            case item_600diamond:
                GameManager.totalGem += 600;
                break;
            case item_1300diamond:
                GameManager.totalGem += 1300;
                break;
            case item_2800diamond:
                GameManager.totalGem += 2800;
                break;
            case item_6000diamond:
                GameManager.totalGem += 6000;
                break;
            case item_70000gold:
                GameManager.totalCoin += 70000;
                break;
            case item_400000gold:
                GameManager.totalCoin += 400000;
                break;
            case item_900000gold:
                GameManager.totalCoin += 900000;
                break;
            case item_2100000gold:
                GameManager.totalCoin += 2100000;
                break;
            case item_4500000gold:
                GameManager.totalCoin += 4500000;
                break;
            case item_Vip:
                // Requires a VIPController in the loaded scene; FindObjectOfType returns null
                // otherwise and the call throws NullReferenceException.
                GameObject.FindObjectOfType<VIPController>().GetComponent<VIPController>().BuySuccess();
                break;
        }

        // Saves right away so the credited amount is written even if the app closes before the
        // next pause or quit save.
        SaveGameController.SaveAllGame();
    }
}
