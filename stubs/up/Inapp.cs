// Stand-in for the device side of up/Inapp, the store's billing: nothing can be paid here, so a
// purchase answers Inapp_onItemPurchaseNOK and a restore finds no order. Only a test's own call may
// deliver a paid answer.
using System.Collections.Generic;

namespace up
{
	public static class Inapp
	{
		static readonly Dictionary<string, string> _fakeItems = new Dictionary<string, string>();

		public static void addFakeItem(string productId, string price) { _fakeItems[productId] = price; }
		public static void requestBillingSupported() { Core.Callback("Inapp_onBillingSupported", "yes"); }

		public static void requestPurchase(string itemid)
		{
			Core.Print("purchase " + itemid + (_fakeItems.ContainsKey(itemid) ? " at " + _fakeItems[itemid] : "") + ": not paid");
			Core.Callback("Inapp_onItemPurchaseNOK", itemid);
		}

		public static void requestRestoreTransactions()
		{
			Core.Print("restore purchases: no order");
			Core.Callback("Inapp_onEmptyOrder", "");
		}
	}
}
