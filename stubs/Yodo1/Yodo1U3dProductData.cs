// Stand-in for the billing SDK's product data: what the store says about a product.
/// <summary>
/// A product as the store describes it.
/// </summary>
public class Yodo1U3dProductData
{
	/// <summary>Currency code, e.g. "USD"; empty when the store gave none.</summary>
	public string Currency;
	/// <summary>The bare price, e.g. "1.99".</summary>
	public string Price;
	/// <summary>The price as shown to the player, e.g. "$1.99".</summary>
	public string PriceDisplay;
}
