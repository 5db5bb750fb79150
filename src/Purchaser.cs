/*
 * Wraps Unity IAP for the game's unlockable content, acting as the store listener for product
 * setup, price and title lookups, purchases and restores. Start initializes the store once,
 * registering every non-empty ball code and selfie pack code from BallSelection, plus the
 * trial-unlock product, all as consumables. Unity IAP then calls OnInitialized, which fills the
 * two static references. Every other method checks those references first. A completed purchase
 * reaches ProcessPurchase, which maps the product id back to a ball index, selfie index or the
 * trial modes through PerformUnlockFromID. RestorePurchases applies the same unlocks for any
 * product that has a receipt.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the controller obtained by one instance is shared by every Purchaser and outlives
    /// scene reloads. That is why Start skips initialization when it is already set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public string kProductIDUnlockTrials = "com.galvodor.skillyball.unlocktrials";

    void Start()
    {
        // Initialize m_StoreController
        if (m_StoreController == null)
        {
            Debug.Log("**** PURCHASER INIT ****");
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // BallSelection's singleton must already hold its code arrays here, because the product
        // list is built from them.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        Debug.Log("**** PURCHASER ADD PRODUCT ****");
        for (int i = 0; i< Singleton<BallSelection>.Instance.theballs_codes.Length;i++)
        {
            // Empty entries in the code arrays mark items with no store product and are not
            // registered.
            if(Singleton<BallSelection>.Instance.theballs_codes[i] != string.Empty)
            {
                Debug.Log("Add Ball Product ID = " + Singleton<BallSelection>.Instance.theballs_codes[i]);
                builder.AddProduct(Singleton<BallSelection>.Instance.theballs_codes[i], ProductType.Consumable);
            }
        }

        for (int i = 0; i < Singleton<BallSelection>.Instance.selfiepackcodes.Length; i++)
        {
            if (Singleton<BallSelection>.Instance.selfiepackcodes[i] != string.Empty)
            {
                Debug.Log("Add Selfie Item Product ID = " + Singleton<BallSelection>.Instance.selfiepackcodes[i]);
                builder.AddProduct(Singleton<BallSelection>.Instance.selfiepackcodes[i], ProductType.Consumable);
            }
        }


        // The trial unlock is registered after the per-item products and is also matched last in
        // PerformUnlockFromID.
        builder.AddProduct(kProductIDUnlockTrials, ProductType.Consumable);

        // This only starts initialization. The store stays unusable until OnInitialized runs, and
        // if OnInitializeFailed runs instead it stays unusable until InitializePurchasing is
        // called again.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, so either being null means setup has
        // not finished.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Returns an empty string when the store is not ready, the id is unknown, or the product is
    /// unavailable, so callers cannot tell these cases apart.
    /// </summary>
    public string GetProductPrice(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                return product.metadata.localizedPriceString;
            }
        }

        return string.Empty;
    }

    public string GetProductDescription(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                return product.metadata.localizedDescription;
            }
        }

        return string.Empty;
    }

    public string GetProductTitle(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                // The localized title is cut at the first " (". For example, "Red Ball (Extra)"
                // becomes "Red Ball", and a title without that sequence is returned whole.
                int pos = product.metadata.localizedTitle.IndexOf(" (");

                if (pos >= 0)
                {
                    return product.metadata.localizedTitle.Substring(0, pos);
                }
                else
                {
                    return product.metadata.localizedTitle;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Unlike the string getters, this returns null on failure and also catches any exception from
    /// the lookup.
    /// </summary>
    public ProductMetadata GetProductMetadata(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    return product.metadata;
                }
                else
                {
                    Debug.Log("GetProductMetadata: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    return null;
                }
                 
            }
            else
            {
                Debug.Log("GetProductMetadata FAIL. Not initialized.");
                return null;
            }
        }
        catch (Exception e)
        {
            Debug.Log("GetProductMetadata: FAIL. Exception during purchase. " + e);
            return null;
        }
    }

    void GetProductCost(string ID)
    {

    }


    // Consumables
    public bool BuyConsumable(string ID)
    {
        return BuyProductID(ID);
    }

    // Non-consumables
    public void BuyNonConsumable()
    {
    }

    // ---- NO SUBSCRIPTIONS ------
    // Subscriptions
    public void BuySubscription()
    {
    }

    // -------- COMMON PURCHASE PROCESS -----
    private bool BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // A true result only means the purchase was started. The outcome arrives later
                // through ProcessPurchase or OnPurchaseFailed.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                    return true;
                }
                else
                {
                    // An unknown or unavailable product gets a different popup message than a
                    // store that is not yet initialized.
                    Singleton<UIController>.Instance.ShowUIPopup(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.ePURCHASEFAILWAIT), 0);
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    return false;
                }
               
            }
            else
            {
                Singleton<UIController>.Instance.ShowUIPopup(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.ePURCHASERETRY), 0);
                Debug.Log("BuyProductID FAIL. Not initialized.");
                return false;
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
            return false;
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public bool RestorePurchases()
    {


        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            Singleton<UIController>.Instance.ShowUIPopup(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eRESTOREPURCHASEFAIL), 0);
            return false;
        }



        // Restore Balls
        Product product;
        // Index i in each code array is the same index passed to the unlock calls, so the arrays'
        // order must match BallSelection's item order.
        for (int i = 0; i < Singleton<BallSelection>.Instance.theballs_codes.Length; i++)
        {
            if (Singleton<BallSelection>.Instance.theballs_codes[i] != string.Empty)
            {
                product = m_StoreController.products.WithID(Singleton<BallSelection>.Instance.theballs_codes[i]);
                // Only products for which the store holds a receipt are unlocked. The unlock calls
                // run again for items that are already owned.
                if (product != null && product.receipt != null)
                {
                    Singleton<BallSelection>.Instance.unlockBall(i);
                    Debug.Log("Restoring Ball Product ID = " + Singleton<BallSelection>.Instance.theballs_codes[i]);
                }
            }
        }

        // Restore Selfie items
        for (int i = 0; i < Singleton<BallSelection>.Instance.selfiepackcodes.Length; i++)
        {
            if (Singleton<BallSelection>.Instance.selfiepackcodes[i] != string.Empty)
            {
                product = m_StoreController.products.WithID(Singleton<BallSelection>.Instance.selfiepackcodes[i]);
                if (product != null && product.receipt != null)
                {
                    Singleton<BallSelection>.Instance.unlockBundleSelfieItem(i);
                    Debug.Log("Restoring Selfie item Product ID = " + Singleton<BallSelection>.Instance.selfiepackcodes[i]);
                }
            }
        }


        // Restore trial modes
        product = m_StoreController.products.WithID(kProductIDUnlockTrials);
        if (product != null && product.receipt != null)
        {
            Singleton<GameControl>.Instance.unlockTrialModes();
        }

        // True only means the loops ran, not that anything was restored.
        return true;
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Failure is only logged, and the static references stay null.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // The match uses the store-specific id, while the log above prints the definition id, so
        // the code arrays must hold the store-specific ids. The result is Complete even when no id
        // matches, so an unmatched purchase is not offered again.
        PerformUnlockFromID(args.purchasedProduct.definition.storeSpecificId);

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // Lets BallSelection undo its highlighted-item state after a purchase is cancelled or
        // fails.
        Singleton<BallSelection>.Instance.failedtobuyHighlightedObject();
    }

    //===========================================================
    // Unlock Purchased Items
    //===========================================================
    bool PerformUnlockFromID(string ID)
    {
        // Balls
        for (int i = 0; i < Singleton<BallSelection>.Instance.theballs_codes.Length; i++)
        {
            // The first matching ball wins. If a code also appears among the selfie codes or
            // equals the trial id, only the ball is unlocked.
            if (Singleton<BallSelection>.Instance.theballs_codes[i] == ID)
            {
                Singleton<BallSelection>.Instance.unlockBall(i);

                // The flag is cleared before progressuiBallUnlocked is called, so that screen is
                // notified only once per purchase started from it.
                if(Singleton<BallSelection>.Instance.selectedfromprogressui)
                {
                    Singleton<BallSelection>.Instance.selectedfromprogressui = false;
                    Singleton<GameControl>.Instance.progressuiBallUnlocked();
                }

                Debug.Log("Unlock Ball Product ID = " + Singleton<BallSelection>.Instance.theballs_codes[i]);
                return true;
            }
        }

        // Selfies
        for (int i = 0; i < Singleton<BallSelection>.Instance.selfiepackcodes.Length; i++)
        {
            if (Singleton<BallSelection>.Instance.selfiepackcodes[i] == ID)
            {
                Singleton<BallSelection>.Instance.unlockBundleSelfieItem(i);

                Debug.Log("Unlock Selfie item Product ID = " + Singleton<BallSelection>.Instance.selfiepackcodes[i]);
                return true;
            }
        }

        // Trial Modes
        if (ID == kProductIDUnlockTrials)
        {
            Debug.Log("Unlock trial modes ID = " + kProductIDUnlockTrials);
            Singleton<GameControl>.Instance.unlockTrialModes();
            return true;
        }
        // False when the id matches no code, which ProcessPurchase ignores.
        return false;
    }
}
