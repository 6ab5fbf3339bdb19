/*
 * Handles in-app purchases through Unity IAP together with a web pay server. SendOrderToWeb posts
 * an order to the server. When the reply succeeds, WebOrderResult maps the item to a store product
 * ID and starts the store purchase, passing the returned paymentId as the payload. ProcessPurchase
 * saves the receipt and paymentId in PlayerPrefs under the player's ID, then sends the receipt to
 * the server. WebReceiptResult shows the result and removes the saved entry. Receipts still saved
 * are sent again when the G2c_TransGift event fires, and _orderInfo carries the current order
 * between these steps.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class Purchaser : MonoSingleton<Purchaser>, IStoreListener
{
    private bool _isObjCreated = false;

    /// <summary>
    /// Both fields are static and are set together in OnInitialized, so a new instance reuses an
    /// earlier initialization. IsInitialized requires both to be set.
    /// </summary>
    private static IStoreController m_StoreController; //玩家與Store溝通的介質, 一個Purchaser實體只會有一個
    private static IExtensionProvider m_StoreExtensionProvider; //能夠客製化Store功能的插件， 通常為將主平台的SDK包裹起的module, 一個Purchaser實體只會有一個

    /// <summary>
    /// The order in progress. SendOrderToWeb and WebOrderResult fill it, ProcessPurchase reads its
    /// paymentId, and WebReceiptResult clears it.
    /// </summary>
    private OrderInfoFromWeb _orderInfo = new OrderInfoFromWeb();
    /// <summary>
    /// Orders whose receipts were sent to the server and still await an answer. WebReceiptResult
    /// matches each reply to an entry by paymentId and removes that entry.
    /// </summary>
    private List<OrderInfoFromWeb> _requestingOrderInfoList = new List<OrderInfoFromWeb>();
    private Dictionary<string, string> _appleFormatInfoDic = new Dictionary<string, string>();

    /// <summary>
    /// The channel suffix plus an underscore, put in front of every config ProductID to form a
    /// store product ID. It is set in _initialBuilder.
    /// </summary>
    private string _preName = string.Empty;
    private string _usedID = string.Empty;
    private string _usedName = string.Empty;

    /// <summary>
    /// String ID of the message that _purchaseFailed shows.
    /// </summary>
    public const int PurchaseFailMsg = 2215;

    public Purchaser()
    { }

    #region MonoBehavior
    public void CreatePurchaserObj()
    {
        if (!_isObjCreated)
        {
            _isObjCreated = true;
        }
    }

    /// <summary>
    /// The listener is added in Start and removed in OnDestroy, so it lasts as long as this object.
    /// </summary>
    private void AddNetworkEvent()
    {
        EventClass.AddListener(SToCEventCode.G2c_TransGift, _onLoginSuccess);
    }

    private void RemoveNetworkEvent()
    {
        //移除網路相關訊息監聽
        EventClass.RemoveListener(SToCEventCode.G2c_TransGift, _onLoginSuccess); 
    }

    private void Awake()
    {//通常是用在實體產生的時候
    }

    private void Start()
    {//通常是用在實體產生過後的第一次update，也就是在awake後
        // Initialization finishes asynchronously. A purchase tried before OnInitialized has run
        // fails through _purchaseFailed.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

        AddNetworkEvent();  //在遊戲中一直監聽network是否收到消息，當收到消息時，則執行相關動作, runtime時做不影響物件效能
    }

    protected override void OnDestroy()
    {
        RemoveNetworkEvent();
        
        base.OnDestroy();
    }
    #endregion

    #region Network Event
    /// <summary>
    /// Sends again every receipt still saved. Both keys hold "&amp;"-terminated lists that are
    /// appended in step, so entry i of one list belongs with entry i of the other. Example:
    /// "r1&amp;r2&amp;" and "p1&amp;p2&amp;" split into [r1,r2,""] and [p1,p2,""], and the trailing
    /// empty entry is skipped.
    /// </summary>
    void _onLoginSuccess(SessionData sd)
    {
        if (PlayerPrefs.HasKey(Wars_Values.p_data.id.ToString() + "NFLIAPBuying"))
        {
            string _keyInfoCache = PlayerPrefs.GetString(Wars_Values.p_data.id.ToString() + "NFLIAPBuying");
            string _paymentIdInfoCache = PlayerPrefs.GetString(Wars_Values.p_data.id.ToString() + "NFLIAPPamentID");

            if (!string.IsNullOrEmpty(_keyInfoCache))
            {
                char[] delimiterChars = "&".ToCharArray();
                string[] keyInfoArray = _keyInfoCache.Split(delimiterChars);
                string[] paymentIdArray = _paymentIdInfoCache.Split(delimiterChars);

                if (keyInfoArray.Length <= 0) return;
            
                for (int i = 0; i < keyInfoArray.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(keyInfoArray[i]))
                    {
                        OrderInfoFromWeb order = new OrderInfoFromWeb();
                        order.receipt = keyInfoArray[i];
                        order.paymentId = paymentIdArray[i];
                        _requestingOrderInfoList.Add(order);
                        // The order is queued before sending, so WebReceiptResult can find it by
                        // paymentId and remove it.
                        StartCoroutine(SendReceiptInfoToServer(order.receipt, false));
                    }
                }
            }
        }
    }
    #endregion

    private void InitializePurchasing()
    {//初始化購買環境
        if (IsInitialized())
        {
            return;
        }

        _initialBuilder();
    }

    private void _initialBuilder()
    {
        //1.初始化features字串, gp_cn_0724_1.0.17
        int index = GameSetting.ins.ChannelName.LastIndexOf('_');
        // Takes the text after the last underscore: "x_y_z" gives "z_". With no underscore,
        // LastIndexOf returns -1 and the whole name is kept.
        _preName = GameSetting.ins.ChannelName.Substring(index + 1) + "_";

        //2.初始化Builder
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Every IAP-type entry in every config group is registered as a consumable under its
        // prefixed ID.
        Dictionary<int, List<NorneDor.WarsStoreIDCfg>> productDic = Singleton<NorneDor.CfgMgr>.Instance.GetMultipleDic<NorneDor.WarsStoreIDCfg>(NorneDor.CfgType.WarsStoreID);
        foreach (int key in productDic.Keys)
        {
            List<NorneDor.WarsStoreIDCfg> localProductList = productDic[key];
            for (int i = 0, max = localProductList.Count; i < max; ++i)
            {
                if (localProductList[i].StoreType == (int)StoreType.IAP)
                {
                    builder.AddProduct(_preName + localProductList[i].ProductID, ProductType.Consumable);
                }
            }
        }

        // 3.Kick off the remainder of the set-up with an asynchrous call to UnityPurchasing.Initialize   
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;

        // Only say we are initialized if both the Purchasing references are set.
    }

    /// <summary>
    /// Returns the prefixed product ID of the first IAP-type entry configured for this item ID. It
    /// returns null when the item has no config group or no IAP entry.
    /// </summary>
    private string _getProductIDByItemID(int dataID)
    {
        Dictionary<int, List<NorneDor.WarsStoreIDCfg>> productDic = Singleton<NorneDor.CfgMgr>.Instance.GetMultipleDic<NorneDor.WarsStoreIDCfg>(NorneDor.CfgType.WarsStoreID);
        List<NorneDor.WarsStoreIDCfg> localProductList = null;
        if (productDic.TryGetValue(dataID, out localProductList))
        {
            for (int i = 0, max = localProductList.Count; i < max; ++i)
            {
                if (localProductList[i].StoreType == (int)StoreType.IAP)
                {
                    return _preName + localProductList[i].ProductID;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Reads quoted strings in fours: the first two quotes enclose a key and the next two its
    /// value. Example: "a":"1","b":"2" adds a→1 and b→2. A repeated key makes Dictionary.Add throw.
    /// </summary>
    private void _getAppleFormatInfo(string info, ref Dictionary<string, string> infoDic)
    {
        int lastQuotation = -1;
        int nowQuotation = -1;
        string key = string.Empty;
        string val = string.Empty;

        while (info.IndexOf('"', nowQuotation + 1) >= 0)
        {//"xx" : "yy", 開頭是"xx", 結尾是"yy"
            //get key
            lastQuotation = info.IndexOf('"', nowQuotation + 1);
            nowQuotation = info.IndexOf('"', lastQuotation + 1);
            key = info.Substring(lastQuotation + 1, nowQuotation - (lastQuotation + 1));
            //get val
            lastQuotation = info.IndexOf('"', nowQuotation + 1);
            nowQuotation = info.IndexOf('"', lastQuotation + 1);
            val = info.Substring(lastQuotation + 1, nowQuotation - (lastQuotation + 1));

            infoDic.Add(key, val);
        }
    }

    #region Buy Product
    /// <summary>
    /// Checks initialization and product availability, and any failure ends in _purchaseFailed.
    /// Otherwise the store reports the result later, through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                m_StoreController.InitiatePurchase(product);//購買交易
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase, productId: " + productId);

                _purchaseFailed();
            }//end if
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");

            _purchaseFailed();
        }//end if

    }//end _BuyProductID

    /// <summary>
    /// Works like the one-argument overload, but sends the payload with the purchase;
    /// WebOrderResult passes the server paymentId here.
    /// </summary>
    private void BuyProductID(string productId, string payload)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                m_StoreController.InitiatePurchase(product, payload);//購買交易
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase, productId: " + productId);

                _purchaseFailed();
            }//end if
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");

            _purchaseFailed();
        }//end if

    }//end _BuyProductID

    void BuyProductWith_UDG_SDK(string productName, string productId)
    {
    }

    /// <summary>
    /// Removes every occurrence of _usedID, then keeps the text up to the first single quote as the
    /// receipt. Example: with _usedID "ID:", the result "ID:abc'xyz" gives "abc".
    /// </summary>
    private void PurchaseFinished_UDG_SDK(string result)
    {
        if (result.Contains(_usedID))
        {
            //Strip the nonsense
            result = result.Replace(_usedID, string.Empty);
            string receiptStr = string.Empty;
            for (int i = 0; i < result.Length; ++i)
            {
                if (result[i].ToString() != "'")
                {
                    receiptStr += result[i];
                }
                else
                {
                    break;
                }
            }

            _orderInfo.receipt = receiptStr;

            StartCoroutine(SendReceiptInfoToServer(receiptStr, false));//傳回webServer
        }
        else
        {
            MessageBox.GotoNext(MessageBoxType.IAPConnectWeb);

            _purchaseFailed();
        }//end if
    }
    #endregion Buy Product

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");

            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.

        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Accepts only a product whose ID equals the prefixed ID of an IAP config entry, compared
    /// ordinally. The receipt is saved to PlayerPrefs before the server check, so _onLoginSuccess
    /// can send it again after a restart.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)//購買處理結果
    {
        bool _isSuccessProcessPurchase = false;

        Dictionary<int, List<NorneDor.WarsStoreIDCfg>> productDic = Singleton<NorneDor.CfgMgr>.Instance.GetMultipleDic<NorneDor.WarsStoreIDCfg>(NorneDor.CfgType.WarsStoreID);
        foreach (int key in productDic.Keys)
        {
            List<NorneDor.WarsStoreIDCfg> localProductList = productDic[key];
            for (int i = 0, max = localProductList.Count; i < max; ++i)
            {
                if (localProductList[i].StoreType == (int)StoreType.IAP &&
                    String.Equals(args.purchasedProduct.definition.id, _preName + localProductList[i].ProductID, StringComparison.Ordinal))
                {
                    _isSuccessProcessPurchase = true;
                    // The break leaves only the inner loop; the outer loop keeps scanning, but the
                    // flag stays true.
                    break;
                }
            }
        }

        /* 0.紀錄 */
        if (_isSuccessProcessPurchase)
        {
            // Both lists are appended in the same call, which keeps them aligned by index as
            // _onLoginSuccess expects.
            if (PlayerPrefs.HasKey(Wars_Values.p_data.id.ToString() + "NFLIAPBuying"))
            {//cashinfo, receipt需存入倒数第二行（unity添加新的一行）
                string _keyInfoCache = PlayerPrefs.GetString(Wars_Values.p_data.id.ToString() + "NFLIAPBuying");
                _keyInfoCache = _keyInfoCache + args.purchasedProduct.receipt + "&";
                PlayerPrefs.SetString(Wars_Values.p_data.id.ToString() + "NFLIAPBuying", _keyInfoCache);

                _keyInfoCache = PlayerPrefs.GetString(Wars_Values.p_data.id.ToString() + "NFLIAPPamentID");
                _keyInfoCache = _keyInfoCache + _orderInfo.paymentId + "&";
                PlayerPrefs.SetString(Wars_Values.p_data.id.ToString() + "NFLIAPPamentID", _keyInfoCache);
            }
            else
            {
                PlayerPrefs.SetString(Wars_Values.p_data.id.ToString() + "NFLIAPBuying", args.purchasedProduct.receipt + "&");
                PlayerPrefs.SetString(Wars_Values.p_data.id.ToString() + "NFLIAPPamentID", _orderInfo.paymentId + "&");
            }

            PlayerPrefs.Save();  //立即存前所有PlayerPrefs.SetString的值

            /* 1.验证收据 */
           _orderInfo.receipt = args.purchasedProduct.receipt;
           // A copy is queued, so clearing or refilling _orderInfo later does not change the entry
           // that WebReceiptResult looks up.
           OrderInfoFromWeb order = new OrderInfoFromWeb();
           order.receipt = _orderInfo.receipt;
           order.paymentId = _orderInfo.paymentId;
           _requestingOrderInfoList.Add(order);
           StartCoroutine(SendReceiptInfoToServer(_orderInfo.receipt, true));
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            _purchaseFailed();
        }

        // Complete is returned in both branches. Until the server answers, the entry saved in
        // PlayerPrefs is what keeps the receipt.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. 
        //Consider sharing this reason with the user to guide their troubleshooting actions.

        Debug.Log(string.Format("Unity IAP OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        _purchaseFailed();
    }
    #region Web Service

    /// <summary>
    /// Coroutine that shows the waiting box and posts the order form to the pay server. The reply
    /// goes to WebOrderResult, or to WebDisconnectTips on a network error. The item ID is stored in
    /// _orderInfo.productId for WebOrderResult to map.
    /// </summary>
    public IEnumerator SendOrderToWeb(int itemID)
    {
        MessageBoxType boxType = MessageBoxType.IAPConnectWeb;
        Singleton<CommonFunc>.Instance.ShowUnlimitSendMsgBox(boxType);

        //取得需要的訂單資料
        NorneDor.WarsStoreCfg productInfo = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsStoreCfg>(NorneDor.CfgType.WarsStore, itemID);
        if (productInfo == null)
        {
            Debug.LogError(string.Format("IAP Fail: Can't find the product: '{0}'", itemID.ToString())); 
        }

        WWWForm buyForm = new WWWForm();
        buyForm.AddField("userId", NetManager.loginInfo.userInfo.UserID);
        buyForm.AddField("gameId", 31065); //遊戲 - 翦愛少女
        buyForm.AddField("serverId", Wars_Values.p_data.ServerId); //真實的伺服器ID
        buyForm.AddField("payType", 1);//支付類型，默認值為1， IAP是1
        _orderInfo.productId = itemID.ToString();
        buyForm.AddField("money", productInfo.RmbPrice.ToString("G")); 
        buyForm.AddField("productId", itemID);
        buyForm.AddField("productNum", 1); 
        buyForm.AddField("productName", productInfo.Name); 
        buyForm.AddField("productDesc", productInfo.Describe); 
        buyForm.AddField("channel", Wars_Values.p_data.channelName);
        buyForm.AddField("gameVersion", GameSetting.ins.version); 
        buyForm.AddField("apkVersion", Wars_Values.p_data.apkVersionName);
        buyForm.AddField("imei", Wars_Values.p_data.imei);
        buyForm.AddField("coins", productInfo.Gold); 
      
        // Only WiFi and carrier data set the network field; in any other state the field is left
        // out.
        switch (Application.internetReachability)
	    {
		    case NetworkReachability.ReachableViaLocalAreaNetwork:
                buyForm.AddField("network", "WiFi");
                break;

            case NetworkReachability.ReachableViaCarrierDataNetwork:
                buyForm.AddField("network", "CarrierDataNetwork");
                break;
	    }
        buyForm.AddField("extra", string.Empty);//特別資訊

        string webSyritraBuyUrl = GameSetting.ins.LoginWebUrl + "/pay/common/getPayInfo";

        // Polls once per frame until the request is done; the using block disposes the WWW
        // afterwards.
        using (WWW webBuyWWW = new WWW(webSyritraBuyUrl, buyForm))
        {
            while (!webBuyWWW.isDone)
            {
                yield return null;
            }

            if (webBuyWWW.error != null)
            {
                WebDisconnectTips(webBuyWWW.error);
            }
            else
            {
                string buyInfo = webBuyWWW.text;

                WebOrderResult(buyInfo);//處理伺服器輸出
            }
        }
    }

    // Coroutine
    IEnumerator SendReceiptInfoToServer(string receiptInfo, bool isFromUnity)//驗收處理
    {
        // The receipt is a JSON wrapper whose Payload field is itself a JSON string. That
        // payload's json and signature fields are posted as signedData and signature.
        WWWForm buyForm = new WWWForm();

        string webSyritraBuyUrl = string.Empty;
        string jsnValue = string.Empty;

        JsonData receiptData = JsonMapper.ToObject(receiptInfo);
        JsonData payloadData = null;
        //decode payload
        if (GamePlayUtility.GetJsonString(ref jsnValue, receiptData, "Payload"))
        {
            payloadData = JsonMapper.ToObject(jsnValue);   //Decode inside the wrapped receipt string
        }

        if (payloadData == null)
        {
            Debug.LogError("The receipt data is null!");
            yield break;
        }

        webSyritraBuyUrl = GameSetting.ins.LoginWebUrl + "/pay/googlepay/callback";

        if (GamePlayUtility.GetJsonString(ref jsnValue, payloadData, "json"))
        {
            buyForm.AddField("signedData", jsnValue);
        }
        if (GamePlayUtility.GetJsonString(ref jsnValue, payloadData, "signature"))
        {
            buyForm.AddField("signature", jsnValue);
        }

        using (WWW webBuyWWW = new WWW(webSyritraBuyUrl, buyForm))
        {
            while (!webBuyWWW.isDone)
            {
                yield return null;
            }

            if (webBuyWWW.error != null)
            {
                WebDisconnectTips(webBuyWWW.error);
            }
            else
            {
                string buyInfo = webBuyWWW.text;
                WebReceiptResult(buyInfo);//處理伺服器輸出
                // Closes the waiting box after a reply; on an error, WebDisconnectTips closes it
                // instead.
                MessageBox.GotoNext(MessageBoxType.IAPConnectWeb);
            }
        }
    }
    #endregion

    #region WebResult
    /// <summary>
    /// On Success, copies payType, paymentId and data into _orderInfo and starts the store
    /// purchase. Any other code shows the purchase error text, and the three listed codes also get
    /// the code number appended.
    /// </summary>
    private void WebOrderResult(string returnInfo)
    {
        JsonData jd = JsonMapper.ToObject(returnInfo);

        if (!GamePlayUtility.GetJsonInt(ref _orderInfo.ret, jd, "ret"))
        {
            Debug.LogError("Error!! The order result is illegal data");
            return;
        }

        string warnInfo = string.Empty;

        //根據後台定義
        switch (_orderInfo.ret)
        {
            case (int)PayReturn.SystemIsDown:
            case (int)PayReturn.PurchaseAccountError:
            case (int)PayReturn.UnknownError:
                warnInfo = Wars_Values.stringsDic[(int)StringKeyID.PurchaseErrorStrID] + _orderInfo.ret.ToString();
                break;
            case (int)PayReturn.Success:                
                GamePlayUtility.GetJsonInt(ref _orderInfo.payType, jd, "payType");
                GamePlayUtility.GetJsonString(ref _orderInfo.paymentId, jd, "paymentId");
                GamePlayUtility.GetJsonString(ref _orderInfo.data, jd, "data");
                int productIdResult = 0;
                // productId still holds the item ID from SendOrderToWeb. Example: item 5 whose
                // first IAP entry is p1, with prefix c_, becomes c_p1. A value that doesn't parse
                // is used as it is.
                if (int.TryParse(_orderInfo.productId, out productIdResult))
                {
                    _orderInfo.productId = _getProductIDByItemID(productIdResult);
                }

                BuyProductID(_orderInfo.productId, _orderInfo.paymentId);
                break;
            default:
                warnInfo = Wars_Values.stringsDic[(int)StringKeyID.PurchaseErrorStrID];
                break;
        }

        if (!string.IsNullOrEmpty(warnInfo))
        {
            Singleton<CommonFunc>.Instance.ShowMsgBox(warnInfo);
            DebugHandler.LogError("Error!! IAP failed! ret:" + _orderInfo.ret.ToString());
        }
    }

    /// <summary>
    /// Shows the success text only for GetDiamondSuccess and the verify error text for every other
    /// code. It then drops the matching pending order with its saved receipt and paymentId, and
    /// clears _orderInfo.
    /// </summary>
    private void WebReceiptResult(string returnInfo)
    {//处理伺服器对验证的返還结果
        JsonData jd = JsonMapper.ToObject(returnInfo);
        int receiptRet = 0;
        string paymentId = string.Empty;

        if (!GamePlayUtility.GetJsonInt(ref receiptRet, jd, "ret"))
        {
            Debug.LogError("Error!! The receipt result is illegal data");
            return;
        }

        GamePlayUtility.GetJsonString(ref paymentId, jd, "paymentId");
        string warnInfo = string.Empty;

        switch (receiptRet)
        {
            case (int)ReceiptReturn.GetDiamondSuccess:
                warnInfo = Wars_Values.stringsDic[(int)StringKeyID.GetDiamondSuccessStrID]; //購買成功贈送鑽石
                break;
            case (int)ReceiptReturn.NotReceiptData:
            case (int)ReceiptReturn.FroggerStatusError:
            case (int)ReceiptReturn.GoogleSererError:
            case (int)ReceiptReturn.VerifyError:
                warnInfo = Wars_Values.stringsDic[(int)StringKeyID.VerifyErrorStrID];
                break;
            default:
                warnInfo= Wars_Values.stringsDic[(int)StringKeyID.VerifyErrorStrID];
                break;
        }

        if (!string.IsNullOrEmpty(warnInfo))
        {
            Singleton<CommonFunc>.Instance.ShowMsgBox(warnInfo);
        }

         OrderInfoFromWeb order = null;

         // Only the first order with this paymentId is removed for each reply.
         for (int i = 0; i < _requestingOrderInfoList.Count; ++i)
         {
             if (_requestingOrderInfoList[i].paymentId == paymentId)
             {
                 order = _requestingOrderInfoList[i];
                 string orderKey = _requestingOrderInfoList[i].receipt + "&";
                 string paymentOrderInfo = _requestingOrderInfoList[i].paymentId + "&";

                 if (PlayerPrefs.HasKey(Wars_Values.p_data.id.ToString() + "NFLIAPBuying"))
                 {
                     //把收據刪除
                     string keyInfoCache = PlayerPrefs.GetString(Wars_Values.p_data.id.ToString() + "NFLIAPBuying");
                     // Removes the first "receipt&" and "paymentId&" from their lists, so the
                     // entries that remain stay paired by position.
                     int removeIndex = keyInfoCache.IndexOf(orderKey);
                     keyInfoCache = keyInfoCache.Remove(removeIndex, orderKey.Length);
                     PlayerPrefs.SetString(Wars_Values.p_data.id.ToString() + "NFLIAPBuying", keyInfoCache);

                     keyInfoCache = PlayerPrefs.GetString(Wars_Values.p_data.id.ToString() + "NFLIAPPamentID");
                     removeIndex = keyInfoCache.IndexOf(paymentOrderInfo);
                     keyInfoCache = keyInfoCache.Remove(removeIndex, paymentOrderInfo.Length);
                     PlayerPrefs.SetString(Wars_Values.p_data.id.ToString() + "NFLIAPPamentID", keyInfoCache);

                     PlayerPrefs.Save();
                 }

                 break;
             }
         }

         if (order != null)
         {
             _requestingOrderInfoList.Remove(order);
         }

        _orderInfo.Clear();
    }

    private void WebDisconnectTips(string errorStr)
    {
        MessageBox.GotoNext(MessageBoxType.IAPConnectWeb);
        DebugHandler.LogError("连接Web出错:" + errorStr);
        string warnInfo = Wars_Values.stringsDic[(int)StringKeyID.DisconnectStrID];
        Singleton<CommonFunc>.Instance.ShowMsgBox(warnInfo);
    }
    #endregion

    /// <summary>
    /// Closes the waiting box and shows the PurchaseFailMsg text. Store-side failures and failed
    /// purchase starts end here.
    /// </summary>
    private void _purchaseFailed()
    {
        MessageBox.GotoNext(MessageBoxType.IAPConnectWeb);
        MessageBoxInfo info = new MessageBoxInfo();
        info.contentStrId = PurchaseFailMsg;
        MessageBox.Show(info);
    }

    /// <summary>
    /// Holds one order's server reply fields and its receipt. Clear sets ret to a fixed negative
    /// value and every string to empty.
    /// </summary>
    private class OrderInfoFromWeb
    {//包成私有没关系，只class內部使用
        public int ret;
        public int payType;
        public string paymentId;
        public string payInfo;
        public string data;

        public string productId;
        public string htmlMsg;
        public string xmsg;

        public string receipt;

        public OrderInfoFromWeb()
        {
        }

        public void Clear()
        {
            ret = -20000;
            payType = 0;
            paymentId = string.Empty;
            payInfo = string.Empty;
            data = string.Empty;

            productId = string.Empty;
            htmlMsg = string.Empty;
            xmsg = string.Empty;

            receipt = string.Empty;
        }
    }

}//end class Purchaser
