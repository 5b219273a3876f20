/// <summary>
/// One purchasable gift pack row from Data/XML/PaymentData: an id, a name, a price and two
/// free-text order fields.
/// </summary>
public class PaymentData : ConfigDataT<PaymentData>
{
    private const string CONFIG_PATH = "Data/XML/PaymentData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public string GiftName { get; set; }
    public int Price { get; set; }
    public string OrderInfo { get; set; }
    public string OtherInfo { get; set; }
    
}
