// Stands in for the Xamarin.InAppBilling component (Google Play in-app billing); there is no store here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.InAppBilling
{
    /// <summary>The store's item types; what the app buys are products.</summary>
    public static class ItemType
    {
        public const string Product = "inapp";
    }

    /// <summary>The store's response codes: OK, or cancelled by the user.</summary>
    public static class BillingResult
    {
        public const int OK = 0;
        public const int UserCancelled = 1;
    }

    /// <summary>A product the store sells, known by its id and type.</summary>
    public class Product
    {
        public string ProductId { get; set; }
        public string Type { get; set; }
    }

    /// <summary>A purchase of a product: its order id, product, type, time and the app's payload.</summary>
    public class Purchase
    {
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        public string Type { get; set; }
        public DateTime PurchaseTime { get; set; }
        public string DeveloperPayload { get; set; }
    }

    /// <summary>What the billing handler tells the app of a purchase: the store's response code and the purchase.</summary>
    public delegate void OnProductPurchasedDelegate(int _response, Purchase _purchase, string _purchaseData, string _purchaseSignature);

    /// <summary>The connection to the store; Connect hands out the billing handler.</summary>
    public class InAppBillingServiceConnection
    {
        private readonly Activity activity;

        public InAppBillingServiceConnection(Activity _activity, string _publicKey)
        {
            activity = _activity;
        }

        public bool Connected { get; private set; }
        public InAppBillingHandler BillingHandler { get; private set; }

        public event Action OnConnected;
        public event Action OnDisconnected;

        public void Connect()
        {
            BillingHandler = new InAppBillingHandler(activity);
            Connected = true;
            OnConnected?.Invoke();
        }

        public void Disconnect()
        {
            Connected = false;
            BillingHandler = null;
            OnDisconnected?.Invoke();
        }
    }

    /// <summary>
    /// BuyProduct opens the store's purchase screen for a result; the caller's OnActivityResult hands that
    /// result to HandleActivityResult, which raises OnProductPurchased or OnUserCanceled. The store never
    /// takes payment (so nothing is ever owned) unless a test calls TestSetPaid.
    /// </summary>
    public class InAppBillingHandler
    {
        public const int PurchaseRequestCode = 1001;
        internal static bool paid;
        internal static readonly List<Purchase> owned = new List<Purchase>();
        private readonly Activity activity;

        internal InAppBillingHandler(Activity _activity)
        {
            activity = _activity;
        }

        public event OnProductPurchasedDelegate OnProductPurchased;
        public event Action OnUserCanceled;
        public event Action<int, string> OnProductPurchasedError;

        /// <summary>FOR TESTS ONLY (never the app or the shell): whether the store takes payment, and the products already owned.</summary>
        public static void TestSetPaid(bool _paid, params string[] _ownedProductIds)
        {
            paid = _paid;
            lock (owned)
            {
                owned.Clear();
                if (_paid)
                    owned.AddRange(_ownedProductIds.Select(id => NewPurchase(id, ItemType.Product, "")));
            }
        }

        internal static Purchase NewPurchase(string _productId, string _type, string _payload)
        {
            return new Purchase { OrderId = Guid.NewGuid().ToString(), ProductId = _productId, Type = _type, PurchaseTime = DateTime.UtcNow, DeveloperPayload = _payload };
        }

        /// <summary>The store knows the asked products by id; it has no titles or prices to give.</summary>
        public Task<IList<Product>> QueryInventoryAsync(IList<string> _skuList, string _itemType)
        {
            return Task.FromResult<IList<Product>>(_skuList.Select(s => new Product { ProductId = s, Type = _itemType }).ToList());
        }

        public IList<Purchase> GetPurchases(string _itemType)
        {
            lock (owned)
                return owned.Where(p => p.Type == _itemType).ToList();
        }

        public void BuyProduct(Product _product)
        {
            BuyProduct(_product.ProductId, _product.Type, "");
        }

        public void BuyProduct(string _sku, string _itemType, string _payload)
        {
            var intent = new Intent(activity, typeof(PurchaseActivity)).PutExtra("sku", _sku).PutExtra("type", _itemType).PutExtra("payload", _payload);
            activity.StartActivityForResult(intent, PurchaseRequestCode);
        }

        /// <summary>True when the result was the purchase screen's.</summary>
        public bool HandleActivityResult(int _requestCode, Result _resultCode, Intent _data)
        {
            if (_requestCode != PurchaseRequestCode)
                return false;
            int response = _data?.GetIntExtra("RESPONSE_CODE", BillingResult.UserCancelled) ?? BillingResult.UserCancelled;
            Purchase purchase;
            lock (owned)
                purchase = owned.FirstOrDefault(p => p.OrderId == _data?.GetStringExtra("ORDER_ID"));
            if (_resultCode == Result.Ok && response == BillingResult.OK && purchase != null)
                OnProductPurchased?.Invoke(response, purchase, $"{{\"orderId\":\"{purchase.OrderId}\",\"productId\":\"{purchase.ProductId}\"}}", "");
            else if (response == BillingResult.UserCancelled)
                OnUserCanceled?.Invoke();
            else
                OnProductPurchasedError?.Invoke(response, _data?.GetStringExtra("sku"));
            return true;
        }
    }

    /// <summary>The store's purchase screen: it answers at once, paid only when the store takes payment.</summary>
    internal sealed class PurchaseActivity : Activity
    {
        protected override void OnCreate(Bundle _savedInstanceState)
        {
            base.OnCreate(_savedInstanceState);
            var data = new Intent().PutExtra("sku", Intent.GetStringExtra("sku"));
            if (InAppBillingHandler.paid)
            {
                Purchase p = InAppBillingHandler.NewPurchase(Intent.GetStringExtra("sku"), Intent.GetStringExtra("type"), Intent.GetStringExtra("payload"));
                lock (InAppBillingHandler.owned)
                    InAppBillingHandler.owned.Add(p);
                SetResult(Result.Ok, data.PutExtra("RESPONSE_CODE", BillingResult.OK).PutExtra("ORDER_ID", p.OrderId));
            }
            else
                SetResult(Result.Canceled, data.PutExtra("RESPONSE_CODE", BillingResult.UserCancelled));
            Finish();
        }
    }
}
