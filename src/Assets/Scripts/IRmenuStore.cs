/// <summary>
/// Holds the store's inspector fields: product identifiers, pictures, bundle names, ownership
/// flags, layout rectangles and textures. Every method, including the Unity messages Start and
/// OnGUI, has an empty body. Enabling the component therefore neither draws anything nor fetches or
/// sells any product.
/// </summary>
[System.Serializable]
public class IRmenuStore : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin skin;
    public UnityEngine.AssetBundle productAssetBundle;
    public UnityEngine.GameObject prList;
    public bool gotProducts;
    private bool purchasing;
    private bool isPreviewing;
    private int previewIndex;
    private int purchaseIndex;
    private UnityEngine.Texture previewPic;
    public string[] productIdentifiers;
    public UnityEngine.Texture[] productPic;
    public string[] bundleName;
    public bool[] hasProduct;
    public IAPdownload IAPdownload;
    public int productCount;
    public string mStatus;
    public int bWidth;
    public int bHeight;
    private UnityEngine.Rect storeItemRect;
    private UnityEngine.Rect storeItemTemplate;
    private UnityEngine.Rect previewItemRect;
    private UnityEngine.Rect previewItemNameRect;
    private UnityEngine.Rect previewDescriptionRect;
    private UnityEngine.Rect buyItemRect;
    private UnityEngine.Rect cancelPreviewRect;
    public UnityEngine.Rect viewRect;
    public bool storeEnabled;
    public UnityEngine.Texture cancelPreviewTexture;
    public bool hasNetwork;
    public UnityEngine.Texture2D picOutline;
    public UnityEngine.Texture2D pPic;
    private bool purchasesDisabled;

    public virtual void Start()
    {
    }
    
    
    public virtual void ActivateProShop()
    {
    }
    
    
    public virtual void CheckNetwork()
    {
    }
    
    
    public virtual void GetProductListFromServer()
    {
    }
    
    
    public virtual void GetProducts(UnityEngine.GameObject productList)
    {
    }
    
    
    public virtual void CreateProductPics()
    {
    }
    
    
    public virtual void WaitForProducts()
    {
    }
    
    
    public virtual void OnGUI()
    {
    }
    
    
    public virtual void CloseStore()
    {
    }
    
    
    /// <summary>
    /// The product ID parameter is unused because the body is empty.
    /// </summary>
    public virtual void WaitForPurchase(string productID)
    {
    }
    
    
    public virtual void CheckPackCount()
    {
    }
}
