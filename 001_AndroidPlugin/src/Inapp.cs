using UnityEngine;

namespace AndroidPlugin {

	/// <summary>
	/// Static wrappers that forward in-app billing requests to the Java class named in CN.
	/// </summary>
	public static class Inapp {

		public class Testing {
			/// <summary>
			/// Product ids with the android.test prefix. Requesting one of these gives a fixed
			/// purchased, canceled, refunded or unavailable result, so the flow can be tested
			/// without a real product.
			/// </summary>
			public const string ITEM_PURCHASED = "android.test.purchased";
			public const string ITEM_CANCELED = "android.test.canceled";
			public const string ITEM_REFUNDED = "android.test.refunded";
			public const string ITEM_UNAVAILABLE = "android.test.item_unavailable";
		}

		private const string CN = "up/Inapp";

		/// <summary>
		/// Add a fake item to the catalog, useful for IAP testing
		/// </summary>
		/// <param name="productId">The product id</param>
		/// <param name="price">The price</param>
		public static void addFakeItem(string productId, string price) {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			// Both values cross as Java Strings, so the price is text rather than a number.
			var method = AndroidJNI.GetStaticMethodID(cls, "addFakeItem", "(Ljava/lang/String;Ljava/lang/String;)V");
			jvalue [] args = new jvalue[2];
			args[0].l = AndroidJNI.NewStringUTF(productId);
			args[1].l = AndroidJNI.NewStringUTF(price);
			AndroidJNI.CallStaticVoidMethod(cls, method, args);
			AndroidJNI.DeleteLocalRef(args[0].l);
			AndroidJNI.DeleteLocalRef(args[1].l);
			AndroidJNI.DeleteLocalRef(cls);
		}
		
		/// <summary>
		/// Request billing supported checkout
		/// </summary>
		public static void requestBillingSupported() {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "requestBillingSupported", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
		
		/// <summary>
		/// Request purchase
		/// </summary>
		/// <param name="itemid">The id of the inapp billing item</param>
		public static void requestPurchase(string itemid) {
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "requestPurchase", "(Ljava/lang/String;)V");
			// Only the request is started here. Nothing is returned to this side.
			jvalue [] args = new jvalue[1];
			args[0].l = AndroidJNI.NewStringUTF(itemid);
			AndroidJNI.CallStaticVoidMethod(cls, method, args);
			AndroidJNI.DeleteLocalRef(args[0].l);
			AndroidJNI.DeleteLocalRef(cls);
		}
		
		/// <summary>
		/// Request IAP restore, trigger restore of all products
		/// </summary>
		public static void requestRestoreTransactions() {
			// Calls the restore method with no arguments, so the request covers every product
			// rather than a chosen one.
			AndroidJNI.AttachCurrentThread();
			var cls = AndroidJNI.FindClass(CN);
			var method = AndroidJNI.GetStaticMethodID(cls, "requestRestoreTransactions", "()V");
			AndroidJNI.CallStaticVoidMethod(cls, method, new jvalue[0]);
		}
	}
}
