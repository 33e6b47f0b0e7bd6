// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: it answers unpaid, and no
// purchase is restored.
using System;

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

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        public void RestoreTransactions() { Debug.Log("Store: nothing to restore"); }
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
        public void RestoreTransactionID(Action<RestoreTransactionIDState> result) { result(RestoreTransactionIDState.RestoreFailed); }
    }
}
