// Stands in for the Android SDK's payment order, which SDKHandler.Pay fills from the shop tables.
public class SolravioPayparams
{
    public string productId { get; set; }
    public string productName { get; set; }
    public string productDesc { get; set; }
    public string egameCode { get; set; }
    public string meegoCode { get; set; }
    public string unicomCode { get; set; }
    public string mmCode { get; set; }
    public int payMode { get; set; }
    public int price { get; set; }
    public int buyNum { get; set; }
}
