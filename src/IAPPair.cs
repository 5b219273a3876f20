/*
 * A bill the billing side reports to UICommunicator.OnBillingFinish, in the form
 * "0103,orderType;orderName;payStatus;orderCode". mOrderId is the order code (empty when the bill
 * has none); the bill is valid when its pay status is 0 and it names an order.
 */
public class IAPPair
{
    public string mOrderId = string.Empty;
    private string mPayStatus = string.Empty;

    public IAPPair(string bill)
    {
        int comma = bill.IndexOf(',');
        string[] fields = bill.Substring(comma + 1).Split(';');
        if (fields.Length >= 4)
        {
            mPayStatus = fields[2].Trim();
            mOrderId = fields[3].Trim();
        }
    }

    public bool IsVaild()
    {
        return mPayStatus == "0" && mOrderId.Length > 0;
    }
}
