using UnityEngine;

namespace OpenInAppPurchase
{
	/// <summary>A product of the store: bought through the plugin, its paid state kept in PlayerPrefs.</summary>
	public class InAppRef : MonoBehaviour
	{
		public string productId;
		public InAppProp prop = new InAppProp();

		public bool paid
		{
			get { return PlayerPrefs.GetInt("inapp_" + productId) == 1; }
		}

		public void showBuyFeature()
		{
			AndroidPlugin.Inapp.requestPurchase(productId);
		}

		/// <summary>A purchase result from the store: saved, then told to the product's subscribers.</summary>
		public static void purchaseChanged(string productId, bool paid)
		{
			PlayerPrefs.SetInt("inapp_" + productId, paid ? 1 : 0);
			PlayerPrefs.Save();
			foreach (InAppRef product in FindObjectsOfType<InAppRef>())
			{
				if (product.productId == productId)
				{
					product.prop.change(paid);
				}
			}
		}
	}
}
