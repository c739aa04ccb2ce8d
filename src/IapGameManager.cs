/*
 * Sets up Unity IAP with one product and, once a purchase is processed, records the no-ads state,
 * hides ads and shows a confirmation alert. Start begins initialization, and OnInitialized stores
 * the controller and extension provider that IsInitialized checks before any purchase. BuyAd shows
 * the loading panel, then BuyProductID either starts the asynchronous purchase or hides the panel
 * at once. Otherwise the panel is hidden later by OnPurchaseFailed, OnInitializeFailed or the
 * completion path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class IapGameManager : MonoBehaviour, IStoreListener
{
    //id
    private const string rmadid = "remove_ad";
    private const string testid = "android.test.purchased";

    public GameObject loadPanel;

    private IapGameManager mim;


    private IStoreController m_StoreController;

    private IExtensionProvider m_StoreExtensionProvider;

    public GameObject Al;

    private void Start()
    {
        googleIapInit();
    }

    private void Update()
    {
    }

    private void googleIapInit()
    {
        // Avoids a second Initialize call once both store references have been set by
        // OnInitialized.
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // The product is registered under the same id that BuyAd later looks up, so the two must
        // match.
        builder.AddProduct(rmadid, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, so this stays false until then and
        // after a failed initialization.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyAd()
    {
        // The panel is shown first because every failure branch of BuyProductID, and each later
        // store callback, turns it off again.
        RunLoading();
        BuyProductID(rmadid);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The result comes back later through ProcessPurchase or OnPurchaseFailed, so the
                // loading panel stays up here.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                StopLoading();
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            StopLoading();
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        StopLoading();
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        IOSIAPCallbackComplete();
        // Complete is returned only after the no-ads state has been set and saved in
        // IOSIAPCallbackComplete.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        StopLoading();
    }


    public void IOSIAPCallbackComplete()
    {
        MainViewModel.CreateInstance().NoAD = true;
        StateStorage.SaveNoAD();

        AdManage.CreateInstance().HideAllAD();
        ShowAlAlert();
        StopLoading();
    }

    public void RunLoading()
    {
        // Only activates the panel when it is not already active, while StopLoading deactivates it
        // without any check.
        if (!loadPanel.activeInHierarchy)
        {
            loadPanel.SetActive(true);
        }
    }

    public void StopLoading()
    {
        loadPanel.SetActive(false);
    }

    public void ShowAlAlert()
    {
        Al.GetComponent<AlertBase>().ShowAlert(885f);
    }

    public void HideAlAlert()
    {
        Al.GetComponent<AlertBase>().HideAlert(885f);
    }
}
