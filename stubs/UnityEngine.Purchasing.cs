// Stand-in for Unity IAP (UnityEngine.Purchasing): the codeless IAP button and a store that answers unpaid.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }
    public class ProductDefinition { public string id; }
    public class Product { public ProductDefinition definition; }

    public class IAPButton : MonoBehaviour
    {
        internal static bool paid; // the store's answer: only a test's own call sets it
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        void Start() => GetComponent<Button>().onClick.AddListener(PurchaseProduct);

        public void PurchaseProduct()
        {
            var product = new Product { definition = new ProductDefinition { id = productId } };
            if (paid) onPurchaseComplete.Invoke(product);
            else onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
