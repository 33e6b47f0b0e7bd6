// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: it answers unpaid, and no
// purchase is restored. Only a test's own call to payForTests makes it pay.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, CloudMoolah, SamsungApps }

    public enum RestoreTransactionIDState { NoTransactionsRestored, RestoreSucceed, RestoreFailed, NotKnown }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class StandardPurchasingModule
    {
        static StandardPurchasingModule instance = new StandardPurchasingModule();
        /// <summary>
        /// Fixed to Google Play in this stub, whereas Unity IAP reports the store the build runs
        /// against.
        /// </summary>
        public AppStore appStore = AppStore.GooglePlay;
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IMicrosoftExtensions : IStoreExtension { void RestoreTransactions(); }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface ISamsungAppsExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IMoolahExtension : IStoreExtension { void RestoreTransactionID(Action<RestoreTransactionIDState> result); }

    public class CodelessIAPStoreListener : IExtensionProvider, IMicrosoftExtensions, IAppleExtensions, ISamsungAppsExtensions, IMoolahExtension
    {
        public static CodelessIAPStoreListener Instance { get; } = new CodelessIAPStoreListener();
        public IExtensionProvider ExtensionProvider { get { return this; } }

        bool paying;

        public void payForTests(bool paying) { this.paying = paying; }

        /// <summary>Unpaid, nothing is bought; a paid product goes to the listener.</summary>
        public void InitiatePurchase(string productId, UnityAction<Product> onPurchaseComplete)
        {
            // An unpaid purchase only logs and calls nothing back, where Unity IAP would raise the
            // button's purchase-failed event, which this button lacks.
            if (!paying)
            {
                Debug.Log("Purchase failed: " + productId + " was not paid");
                return;
            }
            onPurchaseComplete(new Product { definition = new ProductDefinition { id = productId } });
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        public void RestoreTransactions() { Debug.Log("Store: nothing to restore"); }
        /// <summary>
        /// Restores fail at once, passing false, without contacting any store.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
        public void RestoreTransactionID(Action<RestoreTransactionIDState> result) { result(RestoreTransactionIDState.RestoreFailed); }
    }

    /// <summary>The codeless purchase button: a tap on its Button asks the store for the product.</summary>
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(PurchaseProduct);
        }

        public void PurchaseProduct()
        {
            CodelessIAPStoreListener.Instance.InitiatePurchase(productId, onPurchaseComplete.Invoke);
        }
    }
}
