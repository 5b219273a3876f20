/*
 * Queries a remote activity server and records which in-game activities are open. It also runs a
 * prize-wheel claim, an exchange-code request and a complaint submission. Public entry points
 * check reachability and then start coroutines. Each coroutine builds a JSON body from the stored
 * device fields, writes it into the shared Activity_JsonData string, and calls PostData. PostData
 * picks the URL from a UrlType value and passes the reply text to AnalyzeJsonData, which fills
 * public result fields for that endpoint and then fires and clears the pending callbacks. Requests
 * share the body string and the callback fields, so a request's body must be written just before
 * its PostData call.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;
public class ActivityOnlineCtl : MonoSingleton<ActivityOnlineCtl>
{
  
    /// <summary>
    /// Set from the ActivityEnabled key of a UrlActivityOpen reply. CheckActivityState_Data reads
    /// it inside the callback that AnalyzeJsonData fires after parsing, so it always holds the
    /// reply just received.
    /// </summary>
    private bool b_ActivityEnabled = false;
    /// <summary>
    /// Set from a UrlActivityPlate reply. It is false when the reply lacks the key or the request
    /// failed.
    /// </summary>
    public bool b_SaveSuccessful = false;
    /// <summary>
    /// Set from a UrlExchange reply, together with s_AwardPrize and i_isGoods.
    /// </summary>
    public bool b_Successful = false;

    public delegate void WwwCallBack();
    public delegate void WwwCallBackOutSide();
    /// <summary>
    /// One-shot internal callback. AnalyzeJsonData invokes it and then clears it, so a new one must
    /// be stored for each request.
    /// </summary>
    WwwCallBack wwwCallBack = null;

    /// <summary>
    /// One-shot callback from an outside caller. CubeZhuanPan_Data, Exchange_Data and
    /// TouShuActionState_Data store it, and AnalyzeJsonData fires it after the reply is parsed,
    /// then clears it.
    /// </summary>
    WwwCallBackOutSide wwwCallBackOutSide = null;
    /// <summary>
    /// When true, request bodies carry fixed device values instead of the Phone_ fields.
    /// </summary>
    private bool TestIt = false;
    /// <summary>
    /// Set true when CheckActivityState starts and false when no network is reachable.
    /// </summary>
    public bool outline;
    #region 获取手机登陆信息
    /// <summary>
    /// Device identity fields filled in from outside. Every request body except the complaint
    /// copies them under the key constants below.
    /// </summary>
    public string Phone_IMEI = string.Empty;
    public string Phone_IMSI = string.Empty;
    public string Phone_MAC = string.Empty;
    public string Phone_versionCode = string.Empty;
    public string Phone_channelid = string.Empty;
    public string Phone_ActivityType = string.Empty;
    public int Phone_AwardID = -1;

    public string Phone_PhoneNum = string.Empty;

    public string Phone_serName = string.Empty;
    public string Phone_Address = string.Empty;

    /// <summary>
    /// Serialized request body that the next PostData call sends. Each request writes it right
    /// before posting.
    /// </summary>
    string Activity_JsonData = string.Empty;

    public string Phone_TouShuContent = string.Empty;

    public string Phone_PlayerName = string.Empty;

    public string Phone_Awardaddress = string.Empty;

    /// <summary>
    /// Award ID remembered by PhoneBaseJsonBackToServer and sent as AwardID by CubeZhuanPanStart.
    /// CubeZhuanPanAwardID must therefore run before CubeZhuanPanAction for the claim to carry the
    /// right ID.
    /// </summary>
    public int Awardid = -1;

    public string Phone_awardCode = string.Empty;
    #endregion

    #region 解析返回json格式
    /// <summary>
    /// Key names used both to build request bodies and to look up fields in replies.
    /// </summary>
    readonly private string ActivityEnabled = "ActivityEnabled";
    readonly private string UserEnabled = "UserEnabled";
    readonly private string Probability = "Probability";
    readonly private string SaveSuccessful = "SaveSuccessful";
    readonly private string Successful = "Successful";
    readonly private string AwardPrize = "AwardPrize";
    readonly private string isGoods = "isGoods";
    readonly private string clean = "clean";
    readonly private string sumPrice = "sumPrice";

    readonly private string IMEI = "IMEI";
    readonly private string imei = "imei";
    readonly private string IMSI = "IMSI";
    readonly private string MAC = "MAC";
    readonly private string versionCode = "versionCode";
    readonly private string channelid = "channelid";
    readonly private string phone = "phone";
    /// <summary>
    /// The player name goes out under the key "name".
    /// </summary>
    readonly private string Playname = "name";
    readonly private string content = "content";
    readonly private string channelId = "channelId";
    readonly private string UserName = "UserName";
    readonly private string awardCode = "awardCode";

    readonly private string status = "status";
    readonly private string code = "code";

    readonly private string ActivityType = "ActivityType";
    readonly private string AwardID = "AwardID";
    readonly private string PhoneNum = "PhoneNum";
    readonly private string serName = "serName";
    readonly private string Address = "Address";
    private string OnlineDay = "OnlineDay";
    private string RoundZhuanPan = "RoundZhuanPan";
    /// <summary>
    /// The strings in CubeZhuanPan and ExChange are what the requests send as ActivityType.
    /// </summary>
    private string CubeZhuanPan = "ZhuanPan";
    private string ExChange = "ExChange";
    private string OnlineTime = "OnlineTime";
    #endregion

    #region 活动开关
    /// <summary>
    /// Set from the power reply, and reset to 1 when that reply cannot be mapped.
    /// </summary>
    public int i_UserEnabled = 1;// 0 无活动开关 非0有活动开关
    /// <summary>
    /// Replaced by the list from the power reply. It becomes null when mapping throws, so readers
    /// must check for null.
    /// </summary>
    public List<int> l_Probability = new List<int>();  // 概率数组

    public string s_AwardPrize = string.Empty;
    /// <summary>
    /// Set to 1 when an exchange reply lacks any of the three required keys.
    /// </summary>
    int i_isGoods = -1;

    /// <summary>
    /// Filled by UrlClean replies. It is -1, and s_sumPrice is empty, when either key is missing.
    /// </summary>
    int i_clean = -1;
    string s_sumPrice = string.Empty;

    /// <summary>
    /// Filled by UrlGetCode replies. When a key is missing, s_status becomes "0" and s_code empty.
    /// </summary>
    public string s_status = string.Empty;
    public string s_code = string.Empty;
    #endregion

  
    #region 服务器URL地址
    readonly private string urlActivityOpen  = "http://activity.example:9448/act/award.php?act=status";
    readonly private string urlActivityPower = "http://activity.example:9448/act/award.php?act=click";
    readonly private string urlActivityPlate = "http://activity.example:9448/act/award.php?act=getAward";
    readonly private string urlExchange      = "http://activity.example:9448/act/award.php?act=exchange";
    readonly private string urlClean         = "http://activity.example:9448/act/award.php?act=clean";
    readonly private string urlupdate        = "http://activity.example:9448/act/award.php?act=query";
    readonly private string urlGetCode       = "http://activity.example:9448/act/award.php?act=getCode";
    readonly private string urlTouShu        = "http://activity.example:9448/complain/index.php";

    /// <summary>
    /// Shape that JsonMapper maps the power reply into. The field names must match the reply keys
    /// exactly.
    /// </summary>
    private class OBActivityPower
    {
        public int UserEnabled;
        public List<int> Probability ;
    }
    #endregion
 
    /// <summary>
    /// 活动服务器类型
    /// </summary>
    enum UrlType
    {
        /// <summary>
        /// Selects the endpoint in PostData and the parsing branch in AnalyzeJsonData. NotThing
        /// maps to an empty URL.
        /// </summary>
        NotThing,
        UrlActivityOpen,
        UrlActivityPower,
        UrlActivityPlate,
        UrlExchange,
        UrlClean,
        Urlupdate,
		UrlTouShu,
        UrlGetCode,
    }

    #region 判断网络
    /// <summary>
    /// 检查网络
    /// </summary>
    private Boolean CheckInternetConnect()
    {
        // Only reports that a network route exists. It does not show that the server answers.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
    #endregion
  
    #region 暗箱主程序
    /// <summary>
    /// Clears the player's activity list first, then rebuilds it. With no network the callback runs
    /// at once and the list stays cleared.
    /// </summary>
    public void CheckActivityState(WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        outline = true;
        DataCenter.Instance.PlayerData.ActivityIndexClean();
        if (CheckInternetConnect())
        {
            StartCoroutine(CheckActivityState_Data(_wwwCallBackOutSide));
        }
        else
        {
            outline = false;
            if (_wwwCallBackOutSide != null)
                _wwwCallBackOutSide();
    
        }
    }
    /// <summary>
    /// When GameInSideAct_Function returns 1, OnlineDay and OnlineTime are enabled without asking
    /// the server, and the wheel and exchange activities are each queried in turn. Each yield waits
    /// for its request to finish, so the steps run strictly in order.
    /// </summary>
    IEnumerator CheckActivityState_Data(WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        // Waits one frame before doing any work.
        yield return 0;
        if (SingletonNoMono<SystemCaller>.Instance.GameInSideAct_Function() == 1)
        {
           
            ActivityFlagCtl((int)EnumDataDef.OnlineActivity.OnlineDay, true);
            ActivityFlagCtl((int)EnumDataDef.OnlineActivity.OnlineTime, true);

            // The lambda is stored in wwwCallBack and runs inside AnalyzeJsonData after
            // b_ActivityEnabled has been parsed. The wheel flag is therefore set before the
            // probability step checks it.
            yield return StartCoroutine(CheckActivityOpen(CubeZhuanPan, UrlType.UrlActivityOpen, () => { ActivityFlagCtl((int)EnumDataDef.OnlineActivity.CubeZhuanPan, b_ActivityEnabled); }));
            // Posts only if the line above enabled the wheel. It reuses the body that request left
            // in Activity_JsonData, so it must directly follow the wheel open check.
            yield return StartCoroutine(CheckCubeZhuanPanProbability(CubeZhuanPan, UrlType.UrlActivityPower, () => { }));
            
            yield return StartCoroutine(CheckActivityOpen(ExChange, UrlType.UrlActivityOpen, () => { ActivityFlagCtl((int)EnumDataDef.OnlineActivity.Exchange, b_ActivityEnabled); }));
            
        }
        else
        {
           
            // Without the in-game switch, all four activities are marked closed and no request is
            // sent.
            ActivityFlagCtl((int)EnumDataDef.OnlineActivity.OnlineDay, false);
            ActivityFlagCtl((int)EnumDataDef.OnlineActivity.OnlineTime, false);
            ActivityFlagCtl((int)EnumDataDef.OnlineActivity.Exchange, false);
            ActivityFlagCtl((int)EnumDataDef.OnlineActivity.CubeZhuanPan, false);
        }
        
        // Runs after every awaited request has completed, or at once on the disabled path.
        if(_wwwCallBackOutSide != null )
            _wwwCallBackOutSide();
    }
    #endregion

    #region 与客户端交互方法
    /// <summary>
    /// 开启模块
    /// </summary>
    private void ActivityFlagCtl(int Ac_index , bool flag)
    {
        // Records the open or closed state of one activity index in the player data.
        DataCenter.Instance.PlayerData.ActivityIndexAdd(Ac_index, flag);
    }
    /// <summary>
    /// 清空模块
    /// </summary>
    private void ActivityCleanCtl(int Ac_index,int flag)
    {

    }
    #endregion

    #region 基础数据包
    /// <summary>
    /// Builds the common body: five device keys plus ActivityType.
    /// </summary>
    private JsonData PhoneBaseJson(string ACType)
    {
      

        JsonData data = new JsonData();
        if (!TestIt)
        {
            data[IMEI] = Phone_IMEI;
            data[IMSI] = Phone_IMSI;
            data[MAC] = Phone_MAC;
            data[versionCode] = Phone_versionCode;
            data[channelid] = Phone_channelid; 
        }
        else
        {
            data[IMEI] = "860000000000000";
            data[IMSI] = "460000000000000";
            data[MAC]  = "00:00:00:00:00:00";
            data[versionCode] = "100";
            data[channelid]   = "6200001";
        }
 
        data[ActivityType] = ACType;
 
        return data;
    }
    /// <summary>
    /// Same as PhoneBaseJson plus AwardID. As a side effect it stores id in Awardid for the later
    /// exchange claim.
    /// </summary>
    private JsonData PhoneBaseJsonBackToServer(string ACType,int id)
    {

        JsonData data = new JsonData();
        if (!TestIt)
        {
            data[IMEI] = Phone_IMEI;
            data[IMSI] = Phone_IMSI;
            data[MAC] = Phone_MAC;
            data[versionCode] = Phone_versionCode;
            data[channelid] = Phone_channelid;
        }
        else
        {
            data[IMEI] = "860000000000000";
            data[IMSI] = "460000000000000";
            data[MAC] = "00:00:00:00:00:00";
            data[versionCode] = "100";
            data[channelid] = "6200001";
        }
        data[ActivityType] = ACType;
        Awardid = id;
        data[AwardID] = id;

        return data;
    }
    #endregion

    #region 网络数据更新
    /// <summary>
    /// Sends Activity_JsonData as a UTF-8 JSON body; a WWW with post data sends a POST. The UrlType
    /// chooses both the URL and, later, how the reply is parsed.
    /// </summary>
    IEnumerator PostData (UrlType uType)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        byte[] post_data = System.Text.Encoding.UTF8.GetBytes(Activity_JsonData);

        string url = string.Empty;
        switch (uType)
        {
            case UrlType.UrlActivityOpen: url = urlActivityOpen; break;
            case UrlType.UrlActivityPower: url = urlActivityPower; break;
            case UrlType.UrlActivityPlate: url = urlActivityPlate; break;
            case UrlType.UrlExchange: url = urlExchange; break;
            case UrlType.UrlClean: url = urlClean; break;
            case UrlType.Urlupdate: url = urlupdate; break;
			case UrlType.UrlTouShu: url = urlTouShu;break;
            case UrlType.UrlGetCode: url = urlGetCode; break;
            default: url = string.Empty; break;
        }

        WWW www = new WWW(url, post_data, headers);
        yield return www;
      
        // Both branches reach AnalyzeJsonData, so the callbacks fire even when the request fails.
        if (www.error != null)
        {
            AnalyzeJsonData(string.Empty, uType);
        }
        else
        {
            AnalyzeJsonData(www.text, uType);
        }
        yield return 0;
    }
    /// <summary>
    /// Parses a reply into the result fields for its endpoint, then fires the pending callbacks.
    /// </summary>
    private void AnalyzeJsonData(string content , UrlType uType)
    {
        if(string.IsNullOrEmpty(content))
        {
            // An empty or failed reply becomes an object with none of the expected keys, so every
            // branch falls to its defaults. For example, a network error on UrlActivityOpen leaves
            // b_ActivityEnabled false.
            content = "{\"NoJsonContent\":true}";
        }
        switch (uType)
        {
            case UrlType.UrlActivityOpen:
                JsonData jsonData = JsonMapper.ToObject(content);
                if (CheckJsonDataHasKey(jsonData, ActivityEnabled))
                {
                    // ToString on a JSON boolean yields True or False, which bool.Parse accepts.
                    // Text that is not a boolean throws here.
                    b_ActivityEnabled = bool.Parse(jsonData[ActivityEnabled].ToString());
                }
                else
                {
                    b_ActivityEnabled = false;
                }
                
                break;
            case UrlType.UrlActivityPower:
                
                // Only this branch guards the mapping with try/catch. Any exception leaves a null
                // list and i_UserEnabled 1.
                OBActivityPower obTemp = new OBActivityPower();
                try{
                     obTemp = JsonMapper.ToObject<OBActivityPower>(content);
                    if (l_Probability != null)
                        l_Probability.Clear();
                    l_Probability = obTemp.Probability;
                    i_UserEnabled = obTemp.UserEnabled;
                }catch
                {
                    l_Probability = null;
                    i_UserEnabled = 1;
                } 
                
                break;
            case UrlType.UrlActivityPlate:
                jsonData = JsonMapper.ToObject(content);
                if (CheckJsonDataHasKey(jsonData, SaveSuccessful))
                {
                    b_SaveSuccessful = bool.Parse(jsonData[SaveSuccessful].ToString());
                }
                else
                {
                    b_SaveSuccessful = false;
                }

                break;
            case UrlType.UrlExchange:
                jsonData = JsonMapper.ToObject(content);
                // All three keys must be present, otherwise all three fields take their defaults.
                if (CheckJsonDataHasKey(jsonData, Successful) && CheckJsonDataHasKey(jsonData, AwardPrize) && CheckJsonDataHasKey(jsonData, isGoods))
                {
                    b_Successful = bool.Parse(jsonData[Successful].ToString());
                    s_AwardPrize = jsonData[AwardPrize].ToString();
                    i_isGoods = int.Parse(jsonData[isGoods].ToString());
                    
                }
                else
                {
                    b_Successful = false;
                    s_AwardPrize = string.Empty;
                    i_isGoods = 1;
                }
                break;
            case UrlType.UrlClean:
                jsonData = JsonMapper.ToObject(content);
                if (CheckJsonDataHasKey(jsonData, clean) &&  CheckJsonDataHasKey(jsonData, sumPrice))
                {
                    i_clean = int.Parse(jsonData[clean].ToString());
                    s_sumPrice = jsonData[sumPrice].ToString();
 
                }else
                {
                    i_clean = -1;
                    s_sumPrice = string.Empty;
                }
                break;
            // Query and complaint replies are not parsed. Only the callbacks fire.
            case UrlType.Urlupdate:
                
                break;
            case UrlType.UrlTouShu:
                break;
            case UrlType.UrlGetCode:
                jsonData = JsonMapper.ToObject(content);
                if (CheckJsonDataHasKey(jsonData, status) && CheckJsonDataHasKey(jsonData, code))
                {
                    s_status = jsonData[status].ToString();
                    s_code = jsonData[code].ToString();
                }else
                {
                    s_status = "0";
                    s_code = string.Empty;
                }
                break;
            default:
                break;
        }
        // The internal callback fires before the outside one, and each is cleared so it fires only
        // once.
        if(wwwCallBack!=null)
        {
            wwwCallBack();
            wwwCallBack = null;
        }
        if(wwwCallBackOutSide != null)
        {
            wwwCallBackOutSide();
            wwwCallBackOutSide = null;
        }

    }
    #endregion

#region 检测活动是否打开
    /// <summary>
    /// A null argument leaves any earlier pending callback in place, because the field is only
    /// overwritten when one is given.
    /// </summary>
    IEnumerator CheckActivityOpen(string ACType, UrlType urlType, WwwCallBack wwwcallback = null)
    {
        if (wwwcallback != null)
            wwwCallBack = wwwcallback;
        yield return 0;
    
        Activity_JsonData = JsonMapper.ToJson(PhoneBaseJson(ACType));
        yield return StartCoroutine(PostData(urlType));
    }
#endregion
#region 活动
    /// <summary>
    /// Posts only when the player data allows this index. It sends whatever body the last request
    /// stored in Activity_JsonData.
    /// </summary>
    IEnumerator CheckActivityClean(string ACType, UrlType urlType,int Ac_index, WwwCallBack wwwcallback = null)
    {
        if (wwwcallback != null)
            wwwCallBack = wwwcallback;
        yield return 0;
        if( DataCenter.Instance.PlayerData.ActivityIndexControl(Ac_index))
        {
            yield return StartCoroutine(PostData(urlType));
        }
       
    }
    /// <summary>
    /// Posts only when the wheel is enabled, and sends the body left by the preceding CubeZhuanPan
    /// open check.
    /// </summary>
    IEnumerator CheckCubeZhuanPanProbability(string ACType, UrlType urlType, WwwCallBack wwwcallback = null)
    {
        yield return 0;
        if (DataCenter.Instance.PlayerData.ActivityIndexControl((int)EnumDataDef.OnlineActivity.CubeZhuanPan))
        {
            yield return StartCoroutine(PostData(urlType));
        }

    }

    /// <summary>
    /// With no network, nothing is sent and the callback is never called.
    /// </summary>
    public void CubeZhuanPanAwardID(int ID, WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        if(CheckInternetConnect())
        {
            StartCoroutine(CubeZhuanPanPostAwardID(CubeZhuanPan, UrlType.UrlActivityPlate, ID, _wwwCallBackOutSide));
        }
    }
    /// <summary>
    /// The callback is invoked here directly after PostData completes, not through the shared
    /// field.
    /// </summary>
    IEnumerator CubeZhuanPanPostAwardID(string ACType, UrlType urlType, int ID = -1, WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        yield return 0;
        Activity_JsonData = JsonMapper.ToJson(PhoneBaseJsonBackToServer(ACType, ID));
        yield return StartCoroutine(PostData(urlType));

        if (_wwwCallBackOutSide != null)
            _wwwCallBackOutSide();
    }

    /// <summary>
    /// Stores contact details that CubeZhuanPanStart later sends with the claim.
    /// </summary>
    public void CubeZhuanPanContextInfo(string _Phone_PhoneNum,string _Phone_PlayerName,string _Phone_Awardaddress)
    {
        Phone_PhoneNum = _Phone_PhoneNum;
        Phone_PlayerName = _Phone_PlayerName;
        Phone_Awardaddress = _Phone_Awardaddress;
    }

    /// <summary>
    /// The request always uses the wheel type held in CubeZhuanPan.
    /// </summary>
    public void CubeZhuanPanAction(string ACType = "", WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        if (CheckInternetConnect())
        {
            StartCoroutine(CubeZhuanPan_Data(CubeZhuanPan, _wwwCallBackOutSide));
        }
    }
 
    IEnumerator CubeZhuanPan_Data(string ACType , WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        // The callback goes into the shared field so that AnalyzeJsonData fires it after the
        // exchange reply has been parsed.
        wwwCallBackOutSide = _wwwCallBackOutSide;
        yield return 0;

        yield return StartCoroutine(CubeZhuanPanStart(ACType, _wwwCallBackOutSide));
    }
    /// <summary>
    /// Sends the stored Awardid and contact fields to the exchange endpoint. The result lands in
    /// b_Successful, s_AwardPrize and i_isGoods.
    /// </summary>
    IEnumerator CubeZhuanPanStart(string ACType, WwwCallBackOutSide wwwcallback = null)
    {
        yield return 0;
        JsonData data = new JsonData();
        if (!TestIt)
        {
            data[IMEI] = Phone_IMEI;
            data[IMSI] = Phone_IMSI;
            data[MAC] = Phone_MAC;
            data[versionCode] = Phone_versionCode;
            data[channelid] = Phone_channelid;
        }
        else
        {
            data[IMEI] = "860000000000000";
            data[IMSI] = "460000000000000";
            data[MAC] = "00:00:00:00:00:00";
            data[versionCode] = "100";
            data[channelid] = "6200001";
        }


        data[ActivityType] = ACType;
        data[AwardID] = Awardid;
        data[PhoneNum] = Phone_PhoneNum;
        data[UserName] = Phone_PlayerName;
        data[Address] = Phone_Awardaddress;
        Activity_JsonData = JsonMapper.ToJson(data);
        yield return StartCoroutine(PostData(UrlType.UrlExchange));
    }
    #endregion
#region 兑换游戏
    /// <summary>
    /// Must be called before ExchangeAction, which sends this code.
    /// </summary>
    public void ExchangeContextInfo(string _Phone_ExchangeCode)
    {
        Phone_awardCode = _Phone_ExchangeCode;
    }
    public void ExchangeAction(WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        if(CheckInternetConnect())
        {
            StartCoroutine(Exchange_Data(ExChange,_wwwCallBackOutSide));
        }
    }

    IEnumerator Exchange_Data(string ACType, WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        wwwCallBackOutSide = _wwwCallBackOutSide;
        yield return 0;

        yield return StartCoroutine(ExchangeStart(ACType, _wwwCallBackOutSide));
    }
    /// <summary>
    /// The body carries awardCode in place of MAC and ActivityType and goes to the getCode
    /// endpoint. The result lands in s_status and s_code.
    /// </summary>
    IEnumerator ExchangeStart(string ACType, WwwCallBackOutSide wwwcallback = null)
    {
        yield return 0;
        JsonData data = new JsonData();
        if (!TestIt)
        {
            data[IMEI] = Phone_IMEI;
            data[IMSI] = Phone_IMSI;
            data[awardCode] = Phone_awardCode;
            data[versionCode] = Phone_versionCode;
            data[channelid] = Phone_channelid;
        }
        else
        {
            data[IMEI] = "860000000000000";
            data[IMSI] = "460000000000000";
            data[awardCode] = Phone_awardCode;
            data[versionCode] = "100";
            data[channelid] = "6200001";
        }
        Activity_JsonData = JsonMapper.ToJson(data);
        yield return StartCoroutine(PostData(UrlType.UrlGetCode));
    }
#endregion
#region 投诉游戏
    /// <summary>
    /// Shares Phone_PhoneNum and Phone_PlayerName with CubeZhuanPanContextInfo, so calling one
    /// overwrites the values the other stored.
    /// </summary>
    public void TouShuContextInfo(string _Phone_PhoneNum, string _Phone_PlayerName , string _Phone_TouShuContent)
    {
        Phone_PhoneNum = _Phone_PhoneNum;
        Phone_PlayerName = _Phone_PlayerName;
        Phone_TouShuContent = _Phone_TouShuContent;
    }
    public void TouShuAction(WwwCallBackOutSide _wwwCallBackOutSide = null)
    {

        if (CheckInternetConnect())
        {
            StartCoroutine(TouShuActionState_Data(_wwwCallBackOutSide));
        }
    }
    IEnumerator TouShuActionState_Data(WwwCallBackOutSide _wwwCallBackOutSide = null)
    {
        wwwCallBackOutSide = _wwwCallBackOutSide;

        yield return 0;
        yield return StartCoroutine(TouShuActionStart(_wwwCallBackOutSide));
    }
    /// <summary>
    /// Uses its own lowercase keys (imei, name, channelId) and always sends the Phone_ fields,
    /// whatever TestIt is.
    /// </summary>
    IEnumerator TouShuActionStart(WwwCallBackOutSide wwwcallback = null)
    {
        yield return 0;
        JsonData data = new JsonData();
        data[imei] = Phone_IMEI;
        data[phone] = Phone_PhoneNum;
        data[Playname] = Phone_PlayerName;
        data[content] = Phone_TouShuContent;
        data[channelId] = Phone_channelid;
        Activity_JsonData = JsonMapper.ToJson(data);
        yield return StartCoroutine(PostData(UrlType.UrlTouShu));
    }
    #endregion
#region 工具类
    /// <summary>
    /// Returns false when the value cannot be viewed as a dictionary, otherwise whether the key is
    /// present.
    /// </summary>
    private bool CheckJsonDataHasKey(JsonData _jsondata, string key)
    {
        bool hasKey = false;

        IDictionary dict = _jsondata as IDictionary;
        if (dict == null)
        {
            return hasKey;
        }
        if (dict.Contains(key))
        {
            hasKey = true;
        }
        return hasKey;
    }
    #endregion
    #region 实验
    public void DebugPhoneInformation()
    {
    }
    #endregion
}
