using System;
using UnityEngine;
using UnityEngine.Purchasing;


// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These general ids must match the ids checked in ProcessPurchase.
    /// </summary>
    public static string kProductIDConsumable =  "consumable";
    public static string kProductIDNonConsumable =  "nonconsumable";
    public static string kProductIDSubscription =  "subscription";

    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original";

    /// <summary>
    /// Static, so a later Purchaser instance reuses an existing connection instead of initializing
    /// again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    /// <summary>
    /// Skips setup when a controller already exists from an earlier instance.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        //EREASABLE FEATURES
        builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
        // Gem ids must match the ProcessPurchase branches and the ids set up in each store.
        builder.AddProduct("gem1", ProductType.Consumable);
        builder.AddProduct("gem5", ProductType.Consumable);
        builder.AddProduct("gem10", ProductType.Consumable);
        builder.AddProduct("gem20", ProductType.Consumable);
        builder.AddProduct("gem50", ProductType.Consumable);
        builder.AddProduct("gem100", ProductType.Consumable);
        //CONSUMABLE MONEY

       builder.AddProduct(kProductIDConsumable, ProductType.Consumable);

        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

        // The subscription maps one general id to a different product id on each store.
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs(){
                { kProductNameAppleSubscription, AppleAppStore.Name },
                { kProductNameGooglePlaySubscription, GooglePlay.Name },
            });

       

        // Completes asynchronously through OnInitialized or OnInitializeFailed; until then every
        // purchase call only logs and returns.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }


    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSubscription);

    }


    /// <summary>
    /// productId must be one of the ids added in InitializePurchasing, or the lookup finds nothing.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only on Apple platforms; every other platform logs a failure.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                // The callback reports only whether the restore ran; any restored items arrive
                // through ProcessPurchase.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Both references are stored together, because IsInitialized requires both.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    //PRODUCTS
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // A non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // A subscription product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        //PRODUTOS DA LOJA
        else if (String.Equals(args.purchasedProduct.definition.id, "gem1", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Gem credit needs a Money component on this same GameObject; the total is saved under
            // PlayerPrefs key "gem" at once so it persists.
            this.GetComponent<Money>().gems += 1;
            PlayerPrefs.SetInt("gem", this.GetComponent<Money>().gems);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, "gem5", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            this.GetComponent<Money>().gems += 5;
            PlayerPrefs.SetInt("gem", this.GetComponent<Money>().gems);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, "gem10", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            this.GetComponent<Money>().gems += 10;
            PlayerPrefs.SetInt("gem", this.GetComponent<Money>().gems);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, "gem20", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            this.GetComponent<Money>().gems += 20;
            PlayerPrefs.SetInt("gem", this.GetComponent<Money>().gems);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, "gem50", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            this.GetComponent<Money>().gems += 50;
            PlayerPrefs.SetInt("gem", this.GetComponent<Money>().gems);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, "gem100", StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            this.GetComponent<Money>().gems += 100;
            PlayerPrefs.SetInt("gem", this.GetComponent<Money>().gems);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // Every branch, including unknown ids, returns Complete, so the store will not resend
            // this purchase at next launch.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }




        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific id rather than the general id.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
