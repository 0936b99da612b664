// Stand-in for the Amazon in-app purchasing plug-in: a store that takes no payment; only a test's MarkPaid makes a SKU owned. Answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	private static readonly HashSet<string> m_paidSkus = new HashSet<string>();
	private static bool m_bUpdatesSent;

	public static void MarkPaid(string sku)
	{
		m_paidSkus.Add(sku);
	}

	public static void initiateItemDataRequest(string[] skus)
	{
		Console.WriteLine("[store] amazon item data request: " + string.Join(", ", skus));
		bool bFirst = !m_bUpdatesSent;
		m_bUpdatesSent = true;
		EngineLoop.Post(() =>
		{
			List<AmazonItem> items = new List<AmazonItem>();
			foreach (string sku in skus)
			{
				items.Add(new AmazonItem(sku));
			}
			AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), items);
			// Receipts of paid SKUs are sent only after the first item data request since start or
			// Reset. The plug-in sends them in answer to its own purchase updates request.
			if (bFirst)
			{
				List<AmazonReceipt> receipts = new List<AmazonReceipt>();
				foreach (string sku in m_paidSkus)
				{
					receipts.Add(new AmazonReceipt(sku));
				}
				Console.WriteLine("[store] amazon purchase updates: " + receipts.Count + " receipts");
				AmazonIAPManager.RaisePurchaseUpdatesRequestSuccessful(new List<string>(), receipts);
			}
		});
	}

	public static void initiatePurchaseRequest(string sku)
	{
		EngineLoop.Post(() =>
		{
			if (m_paidSkus.Contains(sku))
			{
				Console.WriteLine("[store] amazon purchase of " + sku + " paid");
				AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt(sku));
			}
			else
			{
				Console.WriteLine("[store] amazon purchase of " + sku + " not paid");
				AmazonIAPManager.RaisePurchaseFailed("Payment declined: this store takes no payment");
			}
		});
	}

	internal static void Reset()
	{
		m_paidSkus.Clear();
		m_bUpdatesSent = false;
		AmazonIAPManager.ClearEvents();
	}
}

public static class AmazonIAPManager
{
	/// <summary>
	/// Handlers added here are dropped, so this event never fires. The plug-in raises it when an
	/// item data request fails.
	/// </summary>
	public static event Action itemDataRequestFailedEvent { add { } remove { } }
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent { add { } remove { } }
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent { add { } remove { } }

	internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		itemDataRequestFinishedEvent?.Invoke(unavailableSkus, availableItems);
	}

	internal static void RaisePurchaseFailed(string reason)
	{
		purchaseFailedEvent?.Invoke(reason);
	}

	internal static void RaisePurchaseSuccessful(AmazonReceipt receipt)
	{
		purchaseSuccessfulEvent?.Invoke(receipt);
	}

	internal static void RaisePurchaseUpdatesRequestSuccessful(List<string> revokedSkus, List<AmazonReceipt> receipts)
	{
		purchaseUpdatesRequestSuccessfulEvent?.Invoke(revokedSkus, receipts);
	}

	internal static void ClearEvents()
	{
		itemDataRequestFinishedEvent = null;
		purchaseFailedEvent = null;
		purchaseSuccessfulEvent = null;
		purchaseUpdatesRequestSuccessfulEvent = null;
	}
}

public class AmazonItem
{
	public string sku { get; private set; }

	internal AmazonItem(string sku)
	{
		this.sku = sku;
	}
}

public class AmazonReceipt
{
	public string sku { get; private set; }

	internal AmazonReceipt(string sku)
	{
		this.sku = sku;
	}
}
