/*
 * Tracks in-app purchase orders against a payment table and turns billing callbacks into success
 * or failure notifications for the listeners in mNotifyList. The constructor loads
 * ConfigDataT<PaymentData> into mDictIAPCode, keyed by each entry's OrderInfo, with the config id
 * stored as mAction, so that table must be loaded before Instance is first read. OrderItem appends
 * an IAPOrderCode already flagged as ordered. A billing string later arrives through ProcessBill,
 * which UICommunicator.OnBillingFinish calls, and is parsed into an IAPPair and queued in
 * mListIAPResult. Process_BillResult drains that queue: it checks that each code is known and
 * ordered, removes the order and notifies the listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PurchaseManager : SystemBase {

    #region constants

    private const float TRADE_BETWEEN_TIME = 15f;

    #endregion


    #region delegate

    #endregion

    #region field

    // 是否正在执行通知
    private bool mLockNotify = false;

    // 服务器传的带入金币
    private uint mPurchaseMoney;

    // 上次处理计费结果是什么时候
    private float mLastProcessBillTime = 0f;

    /// <summary>
    /// Only OnSystemDestroy reads this field; when it is non-null, its GameObject is destroyed
    /// there.
    /// </summary>
    private UICommunicator mCommunicator = null;

    // 通知列表
    private List<IPurchase> mNotifyList = new List<IPurchase>();
    // 准备删除的列表
    private List<IPurchase> mPendingDelList = new List<IPurchase>();

    //商品名查询表
    private Dictionary<string, IAPCodeUnit> mDictIAPCode = new Dictionary<string, IAPCodeUnit>();

    // 结果缓存
    private List<IAPPair> mListIAPResult = new List<IAPPair>();

    // 订单操作缓存
    private List<IAPOrderCode> mListTargetIAPCode = new List<IAPOrderCode>();

    // 当前是否可以购买道具
    private bool mCanTrade = true;


    #endregion

    #region private method
    /// <summary>
    /// Loads the payment table eagerly, so the first read of Instance requires
    /// ConfigDataT&lt;PaymentData&gt; to be populated already.
    /// </summary>
    public PurchaseManager()
    {
        LoadTable();
    }

    static private System.Object mLock = new System.Object();
    static private PurchaseManager mInstance = null;

    /// <summary>
    /// Created lazily under mLock, so concurrent first reads build only one manager; every later
    /// read still takes the lock.
    /// </summary>
    public static PurchaseManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new PurchaseManager();
                }
                return mInstance;
            }
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        // Spawns a persistent UICommunicator to receive billing callbacks; its Awake destroys this
        // new object if another UICommunicator instance already exists.
        GameObject go = new GameObject("UICommunicator");
        go.AddComponent<UICommunicator>();
        GameObject.DontDestroyOnLoad(go);
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        if (null != mCommunicator)
        {
            GameObject.DestroyImmediate(mCommunicator.gameObject);
        }
        mCommunicator = null;
    }

    /// <summary>
    /// Removes only the first entry with this code that is still marked ordered; unordered entries
    /// and further duplicates stay in the list.
    /// </summary>
    private void ClearCode(string code)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
        {
            if (mListTargetIAPCode[i].mTargetCode == code
                && mListTargetIAPCode[i].mOrdered)
            {
                mListTargetIAPCode.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Flips the ordered flag of the first entry with this code whose flag differs from orderState;
    /// if every matching entry already has that state, nothing changes.
    /// </summary>
    private void UpdateCodeState(string code, bool orderState)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
        {
            if (mListTargetIAPCode[i].mTargetCode == code
                && mListTargetIAPCode[i].mOrdered != orderState)
            {
                mListTargetIAPCode[i].mOrdered = orderState;
                break;
            }
        }
    }

    /// <summary>
    /// True when any entry with this code is marked ordered; Process_BillResult(string) uses this
    /// to reject bills for codes that were never ordered.
    /// </summary>
    private bool IsOrderedCode(string code)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
        {
            if (mListTargetIAPCode[i].mTargetCode == code
                && mListTargetIAPCode[i].mOrdered)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when at least one entry, of any code, is not yet marked ordered.
    /// </summary>
    private bool IsVaildCode()
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
        {
            if (!mListTargetIAPCode[i].mOrdered)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes the first unordered entry out of the list and returns a copy made by the IAPOrderCode
    /// copy constructor; returns null when the list is empty or every entry is ordered.
    /// </summary>
    private IAPOrderCode GetNotOrder()
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
        {
            if (!mListTargetIAPCode[i].mOrdered)
            {
                IAPOrderCode order = new IAPOrderCode(mListTargetIAPCode[i]);
                mListTargetIAPCode.RemoveAt(i);
                return order;
            }
        }
        return null;
    }

    #endregion

    #region public method

    // 注册通知对象
    public void RegisterNotify(IPurchase notify)
    {
    }

    // 反注册通知对象
    public void UnRegisterNotify(IPurchase notify)
    {
    }

    // 根据Value拿到IAPUnit
    public IAPCodeUnit GetIAPUnit(int val)
    {
        return GetIAPUnit(GetOrderCode(val));
    }

    // 根据Key拿到IAPUnit
    public IAPCodeUnit GetIAPUnit(string key)
    {
        if (mDictIAPCode.ContainsKey(key))
        {
            return mDictIAPCode[key];
        }

        return null;
    }

    // 根据Value获得订单号
    public string GetOrderCode(int val)
    {
        // Linear scan comparing mAction, the PaymentData id stored by LoadXMLTable. For example,
        // if id 3 was loaded with OrderInfo "A", GetOrderCode(3) returns "A"; with no matching
        // unit it returns string.Empty.
        foreach (string key in mDictIAPCode.Keys)
        {
            if (mDictIAPCode[key] != null
                && mDictIAPCode[key].mAction == val)
            {
                return key;
            }
        }
        return string.Empty;
    }

    private int GetAction(string key)
    {
        if (mDictIAPCode.ContainsKey(key))
        {
            return mDictIAPCode[key].mAction;
        }

        return 0;
    }

    private IAPCodeUnit GetIAPCode(string key)
    {
        if (mDictIAPCode.ContainsKey(key))
        {
            return mDictIAPCode[key];
        }

        return null;
    }

    public void OrderItem(int val)
    {
        // The analytics event is sent before the code is resolved, so it is recorded even when val
        // has no table entry and no order is created.
        SingletonNoMono<SystemCaller>.Instance.OnEvent("purchase", val.ToString(), "1");
        OrderItem(GetOrderCode(val), val);
    }

    public void OrderItem(string code, int val)
    {
        // An id that could not be resolved is dropped silently; a non-empty code missing from the
        // table is logged below.
        if (string.IsNullOrEmpty(code))
        {
            return;
        }
        IAPCodeUnit unit = GetIAPCode(code);
        if (unit == null)
        {
            Logger.Error("Missing Code-" + code);
            return;
        }

        // The order is stored already flagged as ordered, so IsOrderedCode accepts the matching
        // bill; each call appends one entry, so repeated orders for the same code accumulate.
        IAPOrderCode newOrder = new IAPOrderCode();
        newOrder.mTargetCode = code;
        newOrder.mOrderType = val;
        newOrder.mOrdered = true;
        mListTargetIAPCode.Add(newOrder);
        Logger.Log("ORDER_UNITY-" + unit.mAction);
    }

    // 计费点返回事件
    public void ProcessBill(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        IAPPair p = new IAPPair(str);

        // A string that IAPPair reports as invalid fails at once: its order is cleared and
        // listeners are notified without it entering the result queue.
        if (!p.IsVaild())
        {
            ClearCode(p.mOrderId);
            NotifyPurchaseFailed(p.mOrderId);
            return;
        }

        // Valid results are queued first and then drained, so Process_BillResult always finds at
        // least this entry at index 0.
        mListIAPResult.Add(p);

        Process_BillResult();
    }

    /// <summary>
    /// Requires mListIAPResult to be non-empty, because index 0 is read without a check. Each call
    /// handles the head result, removes it and its order, then recurses for the next, using one
    /// stack frame per queued result.
    /// </summary>
    public void Process_BillResult()
    {
        IAPPair p = mListIAPResult[0];
        if (p.IsVaild())
        {
            Process_BillResult(p.mOrderId);
        }
        else
        {
            NotifyPurchaseFailed(p.mOrderId);
        }

        mListIAPResult.RemoveAt(0);
        // ClearCode must run after the per-code check, because that check needs the ordered entry
        // to still be present in order to accept the bill.
        ClearCode(p.mOrderId);

        if (mListIAPResult.Count > 0)
        {
            Process_BillResult();
        }

        if (mListTargetIAPCode.Count == 0)
        {
            return;
        }
    }

    /// <summary>
    /// Validates a billing code in this order: non-empty, present in the table, matching an ordered
    /// entry, and resolving to a unit. Each failure clears the order and reports failure before
    /// returning.
    /// </summary>
    private void Process_BillResult(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            NotifyPurchaseFailed(string.Empty);
            return;
        }
        if (!mDictIAPCode.ContainsKey(str))
        {
            ClearCode(str);
            NotifyPurchaseFailed(str);
            return;
        }
        if (!IsOrderedCode(str))
        {
            Debug.LogError("Error Bill");
            ClearCode(str);
            NotifyPurchaseFailed(str);
            return;
        }
        IAPCodeUnit unit = GetIAPCode(str);
        if (unit == null)
        {
            Debug.LogError("Error Bill");
            ClearCode(str);
            NotifyPurchaseFailed(str);
            return;
        }

        switch (unit.mAction)
        {
            default:
                break;
        }

        // Stamps the bill time with Time.realtimeSinceStartup, which ignores Time.timeScale, and
        // closes mCanTrade after each successful bill.
        mLastProcessBillTime = Time.realtimeSinceStartup;

        mCanTrade = false;

        // unit.mCode is the same key as str, so the success notification resolves back to this
        // unit.
        NotifyPurchaseSuccessed(unit.mCode);

    }

    // 计费完毕，通知所有的会话
    private void NotifyPurchaseSuccessed(string purchaseCode)
    {
        // 锁定通知，让通知方的操作在最后进行
        IAPCodeUnit code = GetIAPUnit(purchaseCode);
        // Listeners are called only when the code resolves to a table unit; each one receives that
        // unit's mAction id.
        if (code != null)
        {
            BeginNotify();

            for (int i = 0; i < mNotifyList.Count; i++)
            {
                mNotifyList[i].onPurchaseSuccessed(code.mAction);
            }
            // 解锁通知，进行最后的通知
            EndNotify();
        }
    }

    // 计费完毕，通知所有的会话
    private void NotifyPurchaseFailed(string purchaseCode)
    {
        // 锁定通知，让操作在最后进行
        IAPCodeUnit code = GetIAPUnit(purchaseCode);
        // As with success, a code missing from the table notifies nobody; failure callbacks carry
        // no id.
        if (code != null)
        {
            BeginNotify();

            for (int i = 0; i < mNotifyList.Count; i++)
            {
                mNotifyList[i].onPurchaseFailed();
            }
            // 解锁通知，进行最后的通知
            EndNotify();
        }
    }

    // 读表
    private void LoadTable()

    {
        LoadXMLTable();
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// Clears the lock, then removes any listeners queued in mPendingDelList, so mNotifyList is not
    /// modified while the notify loops iterate it; the pending list is emptied afterwards.
    /// </summary>
    private void EndNotify()
    {
        mLockNotify = false;
        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }
            mPendingDelList.Clear();
        }
    }

    /// <summary>
    /// Builds one IAPCodeUnit per PaymentData entry, keyed by OrderInfo; Dictionary.Add throws on a
    /// repeated key, so every OrderInfo in the table must be unique.
    /// </summary>
    private void LoadXMLTable()
    {
        foreach (KeyValuePair<int, PaymentData> item in ConfigDataT<PaymentData>.dataMap)
        {
            IAPCodeUnit unit = new IAPCodeUnit();
            unit.mGiftName = ConfigDataT<PaymentData>.dataMap[item.Key].GiftName;
            unit.mPrice = ConfigDataT<PaymentData>.dataMap[item.Key].Price;
            unit.mAction = item.Key;
            unit.mCode = ConfigDataT<PaymentData>.dataMap[item.Key].OrderInfo;
            mDictIAPCode.Add(unit.mCode, unit);
        }
    }
    #endregion
}
