// Stand-in for Unity IAP's UnityEngine.Purchasing.Security (receipt validation; not available here).
// Reads the stand-in store's receipts; there is no key, so no signature is checked.
using System;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        string transactionID { get; }
        DateTime purchaseDate { get; }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; }
        public string transactionID { get; }
        public DateTime purchaseDate { get; }
        public GooglePlayReceipt(string productID, string transactionID, DateTime purchaseDate)
        {
            this.productID = productID; this.transactionID = transactionID; this.purchaseDate = purchaseDate;
        }
    }

    // The obfuscated keys Unity IAP generates into a project: none here.
    public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
    public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }

    public class CrossPlatformValidator
    {
        /// <summary>
        /// The keys and bundle id are ignored, so no signature or bundle id is checked as Unity's
        /// validator does.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            try
            {
                JsonElement receipt = JsonDocument.Parse(unityIAPReceipt).RootElement;
                // Only Google Play receipts are read here; Unity's validator also takes Apple
                // ones.
                if (receipt.GetProperty("Store").GetString() != "GooglePlay")
                    throw new IAPSecurityException("Store not supported: " + receipt.GetProperty("Store").GetString());
                JsonElement payload = JsonDocument.Parse(receipt.GetProperty("Payload").GetString()).RootElement;
                JsonElement data = JsonDocument.Parse(payload.GetProperty("json").GetString()).RootElement;
                payload.GetProperty("signature").GetString();
                return new IPurchaseReceipt[] { new GooglePlayReceipt(data.GetProperty("productId").GetString(),
                    data.GetProperty("orderId").GetString(),
                    DateTimeOffset.FromUnixTimeMilliseconds(data.GetProperty("purchaseTime").GetInt64()).UtcDateTime) };
            }
            catch (Exception e) when (!(e is IAPSecurityException))
            {
                throw new IAPSecurityException("Unreadable receipt: " + e.Message);
            }
        }
    }
}
