/*
 * Plain data for one in-app product: Android and iOS ids with Unity Purchasing product types, a
 * coin index, a purchase type, and price, coin and display text kept as strings.
 */
using UnityEngine;
using static PhoenixIAPModel;
using UnityEngine.Purchasing;

public class IAPDetails
{
    public string Android_ProductId { get; set; }
    public ProductType Android_ProductType { get; set; }
    public string iOS_ProductId { get; set; }
    public ProductType iOS_ProductType { get; set; }
    public string ProductId { get; set; }
    public int CoinIndex { get; set; }
    public TypePurchase Type { get; set; }
    public string Price { get; set; }
    public string TotalCoins { get; set; }
    public string DisplayContent { get; set; }
}
