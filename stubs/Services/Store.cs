// Stands in for the app store's in-app purchase plugin (IAP) and price list (Env.iaps).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class IAP
{
	public class Product
	{
		public string productIdentifier;
	}

	public static List<Product> validatedProducts = new List<Product>();
	public static bool PaysPurchases;

	public static void RequestProductData(string[] productIds)
	{
		validatedProducts = new List<Product>();
		foreach (string id in productIds.Distinct())
		{
			bool valid = Regex.IsMatch(id, @"^\w+(\.\w+)+$", RegexOptions.ECMAScript);
			Console.WriteLine("store: product " + id + (valid ? " valid" : " invalid"));
			if (valid)
				validatedProducts.Add(new Product { productIdentifier = id });
		}
	}

	public static void PurchaseProduct(string productId, Action<bool> onResult)
	{
		Console.WriteLine("store: purchase " + productId + (PaysPurchases ? " paid" : " unpaid"));
		onResult(PaysPurchases);
	}
}

namespace Zenmetor.Api.Iap
{
	public class IapManager
	{
		public Dictionary<string, string> ItemsRecieved = new Dictionary<string, string>();
	}
}
