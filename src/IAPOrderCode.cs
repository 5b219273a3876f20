/*
 * An order PurchaseManager has placed: the order code, the shop action it buys and whether it is
 * still waiting for its bill. The copy constructor takes over all three.
 */
public class IAPOrderCode
{
    public string mTargetCode;
    public int mOrderType;
    public bool mOrdered;

    public IAPOrderCode()
    {
    }

    public IAPOrderCode(IAPOrderCode other)
    {
        mTargetCode = other.mTargetCode;
        mOrderType = other.mOrderType;
        mOrdered = other.mOrdered;
    }
}
