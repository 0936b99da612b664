// Stand-in for the Google Play billing plug-in: a store that takes no payment; only a test's MarkPaid makes a SKU owned. Answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	private static readonly HashSet<string> m_paidSkus = new HashSet<string>();

	public static void MarkPaid(string sku)
	{
		m_paidSkus.Add(sku);
	}

	public static void init(string publicKey)
	{
		Console.WriteLine("[store] google billing started");
	}

	public static void unbindService()
	{
		Console.WriteLine("[store] google billing stopped");
	}

	/// <summary>
	/// Empty, so no purchase signature is ever checked, and init ignores its key. In the plug-in,
	/// this setting turns on verifying purchase signatures with that key.
	/// </summary>
	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("[store] google inventory query: " + string.Join(", ", skus));
		EngineLoop.Post(() =>
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
			{
				infos.Add(new GoogleSkuInfo(sku));
				if (m_paidSkus.Contains(sku))
				{
					purchases.Add(new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased));
				}
			}
			Console.WriteLine("[store] google inventory: " + infos.Count + " products, " + purchases.Count + " purchased");
			GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
		});
	}

	public static void purchaseProduct(string sku)
	{
		EngineLoop.Post(() =>
		{
			if (m_paidSkus.Contains(sku))
			{
				Console.WriteLine("[store] google purchase of " + sku + " paid");
				GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased));
			}
			else
			{
				Console.WriteLine("[store] google purchase of " + sku + " not paid");
				GoogleIABManager.RaisePurchaseFailed("Payment declined: this store takes no payment");
			}
		});
	}

	internal static void Reset()
	{
		m_paidSkus.Clear();
		GoogleIABManager.ClearEvents();
	}
}

public static class GoogleIABManager
{
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent { add { } remove { } }
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent { add { } remove { } }

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		purchaseSucceededEvent?.Invoke(purchase);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		purchaseFailedEvent?.Invoke(error);
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		queryInventorySucceededEvent?.Invoke(purchases, skus);
	}

	internal static void ClearEvents()
	{
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		queryInventorySucceededEvent = null;
	}
}

public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased
	}

	public string productId { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }

	internal GooglePurchase(string productId, GooglePurchaseState purchaseState)
	{
		this.productId = productId;
		this.purchaseState = purchaseState;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }

	internal GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}
