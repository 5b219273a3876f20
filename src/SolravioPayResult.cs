//pay result struct
public class SolravioPayResult
{
	/// <summary>
	/// Each property stays null unless parsePayResult finds its key.
	/// </summary>
	public string productID{ get; set; }
	public string productName{ get; set; }
	public string orderID{ get; set; }
	public string extension{ get; set; }
}
