/*
 * One billing point of the PaymentData table as PurchaseManager keeps it: the gift's name and
 * price, the shop action (the table id) and the order code the billing side names it by.
 */
public class IAPCodeUnit
{
    public string mGiftName;
    public int mPrice;
    public int mAction;
    public string mCode;
}
