using System.Collections.Generic;
using Billing;
using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The app's service hub: it keeps the install version, starts Facebook, marks Firebase ready once
/// the dependency check passes and sends in-app purchases to the billing server for verification.
/// </summary>
[Singleton("SpaceXServices", true)]
public class SpaceXServices : Singleton<SpaceXServices>
{
    public bool firebaseInitialized;

    /// <summary>
    /// The billing server's verdict per purchase token (or Apple receipt).
    /// </summary>
    public readonly Dictionary<string, bool> verifiedInapp = new Dictionary<string, bool>();

    public override void Awake()
    {
        base.Awake();
        if (isDestroy)
        {
            return;
        }
        Init();
        DataManager.InstallVersion = PlayerPrefs.GetInt("InstallVersion", DataManager.Version);
        PlayerPrefs.SetInt("InstallVersion", DataManager.InstallVersion);
        FB.Init();
        FirebaseApp.CheckDependencies(available => firebaseInitialized = available);
    }

    /// <summary>
    /// Only a verified purchase is reported, as a Firebase "purchase" event and an AppsFlyer
    /// "af_purchase" event carrying jsonData's fields; an unpaid one is recorded as not verified.
    /// </summary>
    public void VerifyInapp(string purchaseToken, string receiptData, string productName, float priceAmount, string jsonData, string priceCurrency, string packageName)
    {
        string token = string.IsNullOrEmpty(purchaseToken) ? receiptData : purchaseToken;
        BillingServer.Verify(token, productName, paid =>
        {
            verifiedInapp[token ?? string.Empty] = paid;
            if (!paid)
            {
                return;
            }
            FirebaseAnalytics.LogEvent(Analytics.PURCHASE,
                new Parameter("product", productName),
                new Parameter("price", (double)priceAmount),
                new Parameter("currency", priceCurrency),
                new Parameter("package", packageName));
            Dictionary<string, string> data = string.IsNullOrEmpty(jsonData) ? new Dictionary<string, string>()
                : JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonData);
            AppsFlyer.trackRichEvent("af_purchase", data);
        });
    }
}
