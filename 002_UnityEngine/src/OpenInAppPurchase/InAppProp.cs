using System;

namespace OpenInAppPurchase
{
	/// <summary>Tells its subscribers when a product's paid state changes.</summary>
	public class InAppProp
	{
		public event Action<bool> onchange;

		internal void change(bool paid)
		{
			if (onchange != null)
			{
				onchange(paid);
			}
		}
	}
}
