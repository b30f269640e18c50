/*
 * Tracks whether the remove-ads purchase is paid. OnEnable subscribes onInApp to the purchase's
 * change event and applies the current paid state at once. onInApp stores the state in the static
 * adsRemoved flag and asks HomeUI to refresh its button.
 */
using UnityEngine;
using OpenInAppPurchase;

public class InAppManager : MonoBehaviour
    {
    public InAppRef removeAds;
    public static bool adsRemoved = false;
    private static InAppManager _instance;
	
    public static InAppManager Instance
        {
        get { return _instance; }
        }
	
    void Awake()
        {
        _instance = this;
        }
	
    void OnEnable()
        {
        removeAds.prop.onchange += onInApp;
		onInApp(removeAds.paid);
        }
		
    public void buyInApp()
        {
        removeAds.showBuyFeature();
        }

    public void restoreInApp()
        {
        PluginScript.Instance.restorePurchases();
        }

    public void onInApp(bool paid)
        {
        Debug.Log("IN APP CHANGED : " + paid);
        adsRemoved = paid;
		HomeUI.Instance.refreshAdsButton();
        }

    }
