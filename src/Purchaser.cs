using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string productoCompraPrimera = "compra_primera";
    public static string productoCompraSegunda = "compra_segunda";
    public static string productoCompraTercera = "compra_tercera";
    public static string productoCompraCuarta = "compra_cuarta";
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static Purchaser Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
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

        // Begin to configure our connection to Purchasing
        builder.AddProduct(productoCompraPrimera, ProductType.Consumable);
        builder.AddProduct(productoCompraSegunda, ProductType.Consumable);
        builder.AddProduct(productoCompraTercera, ProductType.Consumable);
        builder.AddProduct(productoCompraCuarta, ProductType.Consumable);

        // Final configuration for our connection to Purchasing
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyPrimeraCompra()
    {
        BuyProductID(productoCompraPrimera);
    }

    public void BuySegundaCompra()
    {
        BuyProductID(productoCompraSegunda);
    }

    public void BuyTerceraCompra()
    {
        BuyProductID(productoCompraTercera);
    }

    public void BuyCuartaCompra()
    {
        BuyProductID(productoCompraCuarta);
    }

    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ...
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                // ... report the product look-up failure situation
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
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

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, productoCompraPrimera, System.StringComparison.Ordinal))
        {
            Debug.Log("Has comprado correctamente la PrimeraCompra");
            IAP_PanelCompra.Instance.CompraNumeroUno();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, productoCompraSegunda, System.StringComparison.Ordinal))
        {
            Debug.Log("Has comprado correctamente la SegundaCompra");
            IAP_PanelCompra.Instance.CompraNumeroDos();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, productoCompraTercera, System.StringComparison.Ordinal))
        {
            Debug.Log("Has comprado correctamente la TerceraCompra");
            IAP_PanelCompra.Instance.CompraNumeroTres();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, productoCompraCuarta, System.StringComparison.Ordinal))
        {
            Debug.Log("Has comprado correctamente la CuartaCompra");
            IAP_PanelCompra.Instance.CompraNumeroCuatro();
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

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
    }
}
