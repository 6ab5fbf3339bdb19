/*
 * Lets the player adjust six armor thicknesses on the ship in the selected dock, preview the
 * resulting displacement and silver cost, and submit the change to the server. Opening the panel
 * reads the ship's stored armor into m_CurValues and into a baseline copy, m_SettedValues. The add
 * and minus buttons move m_CurValues from Update, and every change goes through UpdateDataAndShow,
 * which recomputes displacement and cost from the difference between the two arrays and redraws
 * the labels. A successful submit reply writes the values into the ship record and sets a new
 * baseline, while Reset reloads them from that record. Listeners are removed before they are added
 * each time the panel is shown, and removed again on hide and destroy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ArmorPanel : BaseUIClass
{
  private Transform m_CurTrans;
  public GameObject[] m_AddBtnObjs;
  public GameObject[] m_MinusBtnObjs;
  public Text[] m_ValueTexts;
  public Text GoldCoinText;
  public Text SilverCoinText;
  public GameObject[] Lines;
  private int LastButtonIndex;
  public GameObject m_CloseBtn;
  public Text m_ChangeCostText;
  public GameObject m_UpdateSetObj;
  public GameObject m_ResetObj;
  public RectTransform m_SideRectTrans;
  public Transform m_DeckTrans;
  /// <summary>
  /// Seconds the current add or minus button has been held. Below MMaxClickTime, ending the press
  /// counts as one click; at or above it, Update steps the value every frame.
  /// </summary>
  private float m_TimeCounter;
  /// <summary>
  /// True from a button's enter handler until ResetBtnsState; together with m_IsExitBtn it decides
  /// whether Update treats the press as ongoing.
  /// </summary>
  private bool m_IsEnterBtn;
  /// <summary>
  /// Set by pointer exit or mouse release, and while set the enter handlers ignore input. It starts
  /// true so nothing reacts until ResetValuesAtVisible2 clears it 0.2 seconds after the panel
  /// opens.
  /// </summary>
  private bool m_IsExitBtn = true;
  private GameObject m_CurSelectBtnObj;
  private bool m_IsPressAddBtn;
  public int m_AdvanceClickSpeed = 1;
  public float m_AdvancePressSpeed = 10f;
  public float MMaxClickTime = 0.5f;
  public int m_DockIndex = 1;
  private PlayerData.PLAYERSHIP m_CurShipInfo;
  private Wars_ObjectData m_CurShipObjectData;
  public Text m_DisplacementText;
  private int m_LeftDisplacement;
  /// <summary>
  /// Indices 0–2 are belt front/middle/rear and 3–5 deck front/middle/rear, in tenths of an inch
  /// (125 shows as 12.5 Inch). The values are floats so long presses can add fractional steps, but
  /// checks, costs and the request all use the truncated int.
  /// </summary>
  private float[] m_CurValues = new float[6];
  /// <summary>
  /// Snapshot of m_CurValues taken at the start of every Update, restored when a step pushes
  /// displacement over the class maximum.
  /// </summary>
  private float[] m_lastValues = new float[6];
  /// <summary>
  /// Armor as last stored for the ship. Differences from it drive displacement, cost, text colour
  /// and IsValuesChanged.
  /// </summary>
  private float[] m_SettedValues = new float[6];
  public GameObject m_FastGoldBtn;
  public GameObject m_FastSilverBtn;
  private Color MWhiteColor = new Color(1f, 1f, 1f);
  private Color MYellowColor = new Color(1f, 0.992f, 0.176f);
  private Color MGreenColor = new Color(0f, 1f, 0f);

  /// <summary>
  /// While showing, the UI mask is enabled and then lifted 0.15 seconds later by DelayHidUIMaskObj.
  /// </summary>
  public override void SetVisible(bool isVisible)
  {
    if (isVisible)
    {
      UIMask.ins.SetEnable(true);
      this.ShowAtVisible();
      this.StartCoroutine(this.DelayHidUIMaskObj());
    }
    else
    {
      this.Hide();
      UIMask.ins.SetEnable(false);
    }
  }

  private IEnumerator DelayHidUIMaskObj()
  {
    yield return new WaitForSeconds(0.15f);
    UIMask.ins.SetEnable(false);
  }

  private void ShowAtVisible()
  {
    // Runs before AddDelegate so that showing the panel again does not register each handler
    // twice.
    this.RemoveDelegate();
    this.gameObject.SetActive(true);
    this.InitAtVisible();
  }

  private void Hide()
  {
    this.RemoveDelegate();
    this.gameObject.SetActive(false);
  }

  private void InitAtVisible()
  {
    this.FindObjs();
    this.InitText();
    // Data must load before InitShow, which reads m_CurShipInfo and both value arrays.
    this.InitDataAtVisible();
    this.AddDelegate();
    this.InitShow();
  }

  private void FindObjs()
  {
    this.m_CurTrans = this.transform;
  }

  private void InitDataAtResetBtn()
  {
    this.ResetValuesAtResetBtn();
    this.InitDataOther();
  }

  private void InitDataAtVisible()
  {
    // The zeroed m_LeftDisplacement is overwritten by InitDataOther with the stored displacement.
    this.ResetValuesAtVisible();
    this.StartCoroutine(this.ResetValuesAtVisible2());
    this.InitDataOther();
  }

  /// <summary>
  /// Loads the record for the ship in the selected dock and its class data. Both must be set before
  /// any displacement or cost calculation.
  /// </summary>
  private void InitDataOther()
  {
    this.m_CurShipInfo = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
    this.m_LeftDisplacement = this.m_CurShipInfo.displacement;
    this.m_CurShipObjectData = Wars_Values.ShipInfo(this.m_CurShipInfo.shipClass);
    this.GetCurShipArmorInfo();
  }

  /// <summary>
  /// After this call both arrays match, so nothing counts as changed, and any fractional part left
  /// by long presses is dropped.
  /// </summary>
  private void GetCurShipArmorInfo()
  {
    this.m_CurValues[0] = (float) this.m_CurShipInfo.armor.beltArmorF;
    this.m_CurValues[1] = (float) this.m_CurShipInfo.armor.beltArmorM;
    this.m_CurValues[2] = (float) this.m_CurShipInfo.armor.beltArmorR;
    this.m_CurValues[3] = (float) this.m_CurShipInfo.armor.deckArmorF;
    this.m_CurValues[4] = (float) this.m_CurShipInfo.armor.deckArmorM;
    this.m_CurValues[5] = (float) this.m_CurShipInfo.armor.deckArmorR;
    for (int index = 0; index < this.m_CurValues.Length; ++index)
      this.m_SettedValues[index] = this.m_CurValues[index];
  }

  private void ResetValuesAtResetBtn()
  {
    this.m_LeftDisplacement = 0;
    this.m_IsEnterBtn = false;
    this.m_IsExitBtn = false;
  }

  private void ResetValuesAtVisible()
  {
    this.m_LeftDisplacement = 0;
    this.m_IsEnterBtn = false;
    this.m_IsExitBtn = true;
  }

  private IEnumerator ResetValuesAtVisible2()
  {
    yield return new WaitForSeconds(0.2f);
    this.m_IsExitBtn = false;
  }

  private void InitText()
  {
  }

  private void InitShow()
  {
    this.InitLines();
    // Shows the current displacement over the class maximum, taken from the first shipData entry
    // as everywhere else in this panel.
    this.m_DisplacementText.text = Singleton<CommonFunc>.Instance.GetCurrentShipDis(true).ToString() + "/" + (object) Wars_Values.ShipInfo(this.m_CurShipInfo.shipClass).shipData[0].maxDisplace;
    this.GoldCoinText.text = Wars_Values.p_data.p_moneyG.ToString();
    this.SilverCoinText.text = Wars_Values.p_data.p_moneyN.ToString();
    this.m_ChangeCostText.text = "0";
    for (int textIndex = 0; textIndex < this.m_CurValues.Length; ++textIndex)
      this.UpdateATextShow(textIndex);
    this.ResetTextColor();
  }

  private void TellInitShowOver()
  {
  }

  private void AddDelegate()
  {
    this.AddNetworkEvent();
    UGUIListener.Get(this.m_CloseBtn).onClickNoSound += new UGUIListener.VoidDelegate(this.OnClickClose);
    UGUIListener.Get(this.m_UpdateSetObj).onClick += new UGUIListener.VoidDelegate(this.OnClickUpdateSet);
    UGUIListener.Get(this.m_ResetObj).onClick += new UGUIListener.VoidDelegate(this.OnClickReset);
    // Each add and minus button carries its index through UIContext so the shared handlers and
    // Update know which value to change; indices 6 and 7 address all belt or all deck values at
    // once.
    for (int index = 0; index < this.m_AddBtnObjs.Length; ++index)
    {
      UGUIListener.Get(this.m_AddBtnObjs[index]).onEnter += new UGUIListener.VoidDelegate(this.OnEnterAddBtn);
      UGUIListener.Get(this.m_AddBtnObjs[index]).onExit += new UGUIListener.VoidDelegate(this.OnExitAddBtn);
      UIContext.Attach(this.m_AddBtnObjs[index], (object) index);
    }
    for (int index = 0; index < this.m_AddBtnObjs.Length; ++index)
    {
      UGUIListener.Get(this.m_MinusBtnObjs[index]).onEnter += new UGUIListener.VoidDelegate(this.OnEnterMinusBtn);
      UGUIListener.Get(this.m_MinusBtnObjs[index]).onExit += new UGUIListener.VoidDelegate(this.OnExitMinusBtn);
      UIContext.Attach(this.m_MinusBtnObjs[index], (object) index);
    }
    // The fast-buy handlers are assigned rather than added, replacing any earlier onClick;
    // RemoveDelegate sets them to null.
    UGUIListener.Get(this.m_FastGoldBtn).onClick = new UGUIListener.VoidDelegate(this.OnClickFastGoldBtn);
    UGUIListener.Get(this.m_FastSilverBtn).onClick = new UGUIListener.VoidDelegate(this.OnClickFastSilverBtn);
  }

  private void AddNetworkEvent()
  {
    EventClass.AddListener(SToCEventCode.Ans_ModifyArmor, new DelegateSessionData(this._receiveModifyArmor));
    EventClass.AddErrorListener(SToCEventCode.Ans_ModifyArmor, new DelegateSessionData(this._receiveModifyArmorError));
    DebugHandler.Log((object) "已监听修改装甲的服务器事件");
    EventClass.AddListener(SToCEventCode.Ans_PlayerWarsInfoChg, new DelegateSessionData(this._receivePlayerWarsInfoChg));
  }

  /// <summary>
  /// Success reply: commits m_CurValues and the previewed displacement to the ship record, then
  /// sets a new baseline so the panel shows no pending change.
  /// </summary>
  private void _receiveModifyArmor(SessionData tempData)
  {
    DebugHandler.Log((object) "修改装甲返回成功");
    MsgClass.Ans_NormalReturn data = tempData.getData<MsgClass.Ans_NormalReturn>();
    DebugHandler.Log((object) ("修改装甲返回成功,成功码:" + (object) data.retCode));
    MessageBox.GotoNext(MessageBoxType.ModifyArmor);
    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(223);
    DebugHandler.Log((object) "正显示进阶");
    this.m_CurShipInfo.armor.beltArmorF = (int) this.m_CurValues[0];
    this.m_CurShipInfo.armor.beltArmorM = (int) this.m_CurValues[1];
    this.m_CurShipInfo.armor.beltArmorR = (int) this.m_CurValues[2];
    this.m_CurShipInfo.armor.deckArmorF = (int) this.m_CurValues[3];
    this.m_CurShipInfo.armor.deckArmorM = (int) this.m_CurValues[4];
    this.m_CurShipInfo.armor.deckArmorR = (int) this.m_CurValues[5];
    this.m_CurShipInfo.displacement = this.m_LeftDisplacement;
    this.m_ChangeCostText.text = "0";
    this.GetCurShipArmorInfo();
    this.ResetTextColor();
  }

  private void ResetTextColor()
  {
    for (int index = 0; index < this.m_ValueTexts.Length; ++index)
      this.m_ValueTexts[index].color = this.MWhiteColor;
  }

  /// <summary>
  /// Error reply: shows the message for the returned code and leaves the pending values untouched,
  /// so the player can retry or reset.
  /// </summary>
  private void _receiveModifyArmorError(SessionData tempData)
  {
    MsgClass.ErrorMes data = tempData.getData<MsgClass.ErrorMes>();
    Singleton<CommonFunc>.Instance.ShowErrorMsgBox(data.errorCode);
    MessageBox.GotoNext(MessageBoxType.ModifyArmor);
  }

  /// <summary>
  /// Updates the cached gold (goodsType 1) or silver (goodsType 2) amount and its label; other
  /// types are ignored.
  /// </summary>
  private void _receivePlayerWarsInfoChg(SessionData sd)
  {
    DebugHandler.Log((object) "2015 ArmorPanel._receivePlayerWarsInfoChg");
    MsgClass.Ans_PlayerWarsInfoChg data = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();
    if (data == null)
      DebugHandler.LogError((object) "_receivePlayerWarsInfo Failed!! the data is null");
    else if (data.goodsType == 1)
    {
      Wars_Values.p_data.p_moneyG = data.num;
      this.GoldCoinText.text = data.num.ToString();
    }
    else
    {
      if (data.goodsType != 2)
        return;
      Wars_Values.p_data.p_moneyN = data.num;
      this.SilverCoinText.text = data.num.ToString();
    }
  }

  /// <summary>
  /// Subtracting a newly created delegate for the same method removes the earlier one, because
  /// delegates compare by target and method.
  /// </summary>
  private void RemoveDelegate()
  {
    this.RemoveNetworkEvent();
    UGUIListener.Get(this.m_CloseBtn).onClickNoSound -= new UGUIListener.VoidDelegate(this.OnClickClose);
    UGUIListener.Get(this.m_UpdateSetObj).onClick -= new UGUIListener.VoidDelegate(this.OnClickUpdateSet);
    UGUIListener.Get(this.m_ResetObj).onClick -= new UGUIListener.VoidDelegate(this.OnClickReset);
    for (int index = 0; index < this.m_AddBtnObjs.Length; ++index)
    {
      UGUIListener.Get(this.m_AddBtnObjs[index]).onEnter -= new UGUIListener.VoidDelegate(this.OnEnterAddBtn);
      UGUIListener.Get(this.m_AddBtnObjs[index]).onExit -= new UGUIListener.VoidDelegate(this.OnExitAddBtn);
      UIContext.Dettach(this.m_AddBtnObjs[index]);
    }
    for (int index = 0; index < this.m_AddBtnObjs.Length; ++index)
    {
      UGUIListener.Get(this.m_MinusBtnObjs[index]).onEnter -= new UGUIListener.VoidDelegate(this.OnEnterMinusBtn);
      UGUIListener.Get(this.m_MinusBtnObjs[index]).onExit -= new UGUIListener.VoidDelegate(this.OnExitMinusBtn);
      UIContext.Dettach(this.m_MinusBtnObjs[index]);
    }
    UGUIListener.Get(this.m_FastGoldBtn).onClick = (UGUIListener.VoidDelegate) null;
    UGUIListener.Get(this.m_FastSilverBtn).onClick = (UGUIListener.VoidDelegate) null;
  }

  private void RemoveNetworkEvent()
  {
    EventClass.RemoveListener(SToCEventCode.Ans_ModifyArmor, new DelegateSessionData(this._receiveModifyArmor));
    EventClass.RemoveErrorListener(SToCEventCode.Ans_ModifyArmor, new DelegateSessionData(this._receiveModifyArmorError));
    EventClass.RemoveListener(SToCEventCode.Ans_PlayerWarsInfoChg, new DelegateSessionData(this._receivePlayerWarsInfoChg));
  }

  private bool ApplyArmorData(ArmorPanel.ARMORBUFFER buffer)
  {
    return true;
  }

  private void OnClickClose(GameObject clickObj)
  {
    UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
    SourceManager2.ins.PlayAudioSound("Click2");
  }

  /// <summary>
  /// Checks run in order: a ship record must exist, some value must differ from the baseline, the
  /// displacement must pass its bound, and the previewed cost must fit the silver balance.
  /// </summary>
  private void OnClickUpdateSet(GameObject obj)
  {
    int result;
    DebugHandler.Log((object) "套用更新");
    if (this.m_CurShipInfo == null)
      DebugHandler.LogError((object) "错误:当前选中船的信息为空!");
    else if (!this.IsValuesChanged())
    {
      int messageId = 224;
      MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(messageId);
    }
    else if (this.m_LeftDisplacement >= this.m_CurShipInfo.displacement && this.m_LeftDisplacement > Wars_Values.ShipInfo(this.m_CurShipInfo.shipClass).shipData[0].maxDisplace)
    {
      DebugHandler.LogError((object) "错误:已超过当前船的最大排水量!");
      MessageBox.Show(new MessageBoxInfo()
      {
        contentStrId = 201
      });
    }
    else
    {
      try
      {
        // The cost is read back from the label that UpdateDataAndShow writes. A net sale gives a
        // negative cost, which passes the balance check below.
        result = int.Parse(this.m_ChangeCostText.text);
      }
      catch
      {
        DebugHandler.LogError((object) "错误:ArmorPanel.OnClickUpdateSet金钱花费解析出错!");
        return;
      }
      // Example: with 500 silver, a cost of 120 leaves 380 and is sent, while a cost of 600 gives
      // −100 and shows a message instead.
      if (Wars_Values.p_data.p_moneyN - result < 0)
      {
        string text = Wars_Values.stringsDic[107];
        Singleton<CommonFunc>.Instance.ShowMsgBox(text);
      }
      else
      {
        MsgClass.Req_ModifyArmor data = new MsgClass.Req_ModifyArmor();
        data.dockID = Wars_Values.p_data.GetDockSelected();
        DebugHandler.Log((object) ("码头编号:" + (object) data.dockID));
        string str = "装甲数据:";
        // Values are sent as truncated ints in array order, belt front/middle/rear then deck
        // front/middle/rear, which is the order _receiveModifyArmor writes back.
        for (int index = 0; index < 6; ++index)
        {
          data.armorValues.Add((int) this.m_CurValues[index]);
          str = str + (object) (int) this.m_CurValues[index] + ",";
        }
        DebugHandler.Log((object) str);
        NetManager.Send((object) data, CToSEventCode.Req_ModifyArmor, (object) null);
        DebugHandler.Log((object) "已发送修改装甲请求");
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyArmor);
      }
    }
  }

  /// <summary>
  /// Discards pending edits by reloading the ship record, then redraws.
  /// </summary>
  private void OnClickReset(GameObject obj)
  {
    DebugHandler.Log((object) "重置");
    if (!this.IsValuesChanged())
    {
      int messageId = 224;
      MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(messageId);
    }
    else
    {
      this.InitDataAtResetBtn();
      this.InitShow();
      int messageId = 222;
      MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(messageId);
    }
  }

  /// <summary>
  /// Compares truncated ints, so a long press that moved a value by less than one whole unit does
  /// not count as a change.
  /// </summary>
  private bool IsValuesChanged()
  {
    bool flag = false;
    for (int index = 0; index < this.m_CurValues.Length; ++index)
    {
      if ((int) this.m_CurValues[index] != (int) this.m_SettedValues[index])
      {
        flag = true;
        break;
      }
    }
    return flag;
  }

  /// <summary>
  /// Each frame first snapshots m_CurValues for rollback, then ignores multi-touch. While a button
  /// is entered and not released, the hold time accumulates and, once it reaches MMaxClickTime, the
  /// value moves at m_AdvancePressSpeed per second. On release or exit, a hold shorter than
  /// MMaxClickTime applies one m_AdvanceClickSpeed step, and the press state is cleared.
  /// </summary>
  private void Update()
  {
    this.ChnangeValue(false);
    if (Input.touchCount > 1)
      return;
    // Releasing the mouse anywhere ends the press, which is what turns a short press into a click
    // below.
    if (Input.GetMouseButtonUp(0))
      this.m_IsExitBtn = true;
    if (this.m_IsEnterBtn && !this.m_IsExitBtn)
    {
      // With the defaults, the first 0.5 seconds only count time. After that, at 60 frames per
      // second each frame adds 10 × 0.0167 ≈ 0.17, about one displayed tenth every six frames.
      if ((double) this.m_TimeCounter >= (double) this.MMaxClickTime)
      {
        int index = UIContext.Get<int>(this.m_CurSelectBtnObj);
        if (this.m_IsPressAddBtn)
        {
          // Index 6 steps all three belt values and 7 all three deck values, each checked against
          // its own cap. UpdateDataAndShow runs after each step, so a displacement overflow rolls
          // all of them back to the frame's snapshot.
          if (index == 6 || index == 7)
          {
            if (index == 6)
            {
              for (int index1 = 0; index1 < 3; ++index1)
              {
                // Belt values cap at 300 (30.0 Inch) and deck values at 200. The candidate is
                // truncated before the check, so 299.9 + 0.17 = 300.07 passes, ending just above
                // the cap but still displaying 30.0.
                if ((int) ((double) this.m_CurValues[index1] + (double) this.m_AdvancePressSpeed * (double) Time.deltaTime) <= 300)
                {
                  this.m_CurValues[index1] += this.m_AdvancePressSpeed * Time.deltaTime;
                  this.UpdateDataAndShow();
                }
              }
            }
            if (index == 7)
            {
              for (int index1 = 3; index1 < 6; ++index1)
              {
                if ((int) ((double) this.m_CurValues[index1] + (double) this.m_AdvancePressSpeed * (double) Time.deltaTime) <= 200)
                {
                  this.m_CurValues[index1] += this.m_AdvancePressSpeed * Time.deltaTime;
                  this.UpdateDataAndShow();
                }
              }
            }
          }
          else
          {
            // Single indices 0–2 are belt and 3–5 are deck.
            int num = index < 3 ? 300 : 200;
            if ((int) ((double) this.m_CurValues[index] + (double) this.m_AdvancePressSpeed * (double) Time.deltaTime) <= num)
            {
              this.m_CurValues[index] += this.m_AdvancePressSpeed * Time.deltaTime;
              this.UpdateDataAndShow();
            }
          }
        }
        else if (index == 6 || index == 7)
        {
          if (index == 6)
          {
            for (int index1 = 0; index1 < 3; ++index1)
            {
              // Decreases happen only while the result stays above 0.00001, so no value reaches
              // zero.
              if ((double) this.m_CurValues[index1] - (double) this.m_AdvancePressSpeed * (double) Time.deltaTime > 1E-05)
              {
                this.m_CurValues[index1] -= this.m_AdvancePressSpeed * Time.deltaTime;
                this.UpdateDataAndShow();
              }
            }
          }
          if (index == 7)
          {
            for (int index1 = 3; index1 < 6; ++index1)
            {
              if ((double) this.m_CurValues[index1] - (double) this.m_AdvancePressSpeed * (double) Time.deltaTime > 1E-05)
              {
                this.m_CurValues[index1] -= this.m_AdvancePressSpeed * Time.deltaTime;
                this.UpdateDataAndShow();
              }
            }
          }
        }
        else if ((double) this.m_CurValues[index] - (double) this.m_AdvancePressSpeed * (double) Time.deltaTime > 1E-05)
        {
          this.m_CurValues[index] -= this.m_AdvancePressSpeed * Time.deltaTime;
          this.UpdateDataAndShow();
        }
      }
      this.m_TimeCounter += Time.deltaTime;
    }
    // Handled once per press; ResetBtnsState then clears everything for the next one.
    if (this.m_IsExitBtn)
    {
      if ((Object)this.m_CurSelectBtnObj != (Object) null)
      {
        // A hold of MMaxClickTime or more has already changed the value above and adds nothing
        // here.
        if ((double) this.m_TimeCounter < (double) this.MMaxClickTime)
        {
          int index = UIContext.Get<int>(this.m_CurSelectBtnObj);
          if (this.m_IsPressAddBtn)
          {
            if (index == 6 || index == 7)
            {
              if (index == 6)
              {
                for (int index1 = 0; index1 < 3; ++index1)
                {
                  // With m_AdvanceClickSpeed 1, a belt value of 299 rises to 300, and one of 300
                  // stays put.
                  if ((int) ((double) this.m_CurValues[index1] + (double) this.m_AdvanceClickSpeed) <= 300)
                  {
                    this.m_CurValues[index1] += (float) this.m_AdvanceClickSpeed;
                    this.UpdateDataAndShow();
                  }
                }
              }
              if (index == 7)
              {
                for (int index1 = 3; index1 < 6; ++index1)
                {
                  if ((int) ((double) this.m_CurValues[index1] + (double) this.m_AdvanceClickSpeed) <= 200)
                  {
                    this.m_CurValues[index1] += (float) this.m_AdvanceClickSpeed;
                    this.UpdateDataAndShow();
                  }
                }
              }
            }
            else
            {
              int num = (int) ((double) this.m_CurValues[index] + (double) this.m_AdvanceClickSpeed);
              int maxValue = index < 3 ? 300 : 200;
              if (num <= maxValue)
              {
                this.m_CurValues[index] += (float) this.m_AdvanceClickSpeed;
                this.UpdateDataAndShow();
              }
            }
          }
          else if (index == 6 || index == 7)
          {
            if (index == 6)
            {
              for (int index1 = 0; index1 < 3; ++index1)
              {
                // A value of 1 with a step of 1 would become 0, which fails the check, so clicking
                // minus stops at 1.
                if ((double) this.m_CurValues[index1] - (double) this.m_AdvanceClickSpeed > 1E-05)
                {
                  this.m_CurValues[index1] -= (float) this.m_AdvanceClickSpeed;
                  this.UpdateDataAndShow();
                }
              }
            }
            if (index == 7)
            {
              for (int index1 = 3; index1 < 6; ++index1)
              {
                if ((double) this.m_CurValues[index1] - (double) this.m_AdvanceClickSpeed > 1E-05)
                {
                  this.m_CurValues[index1] -= (float) this.m_AdvanceClickSpeed;
                  this.UpdateDataAndShow();
                }
              }
            }
          }
          else if ((double) this.m_CurValues[index] - (double) this.m_AdvanceClickSpeed > 1E-05)
          {
            this.m_CurValues[index] -= (float) this.m_AdvanceClickSpeed;
            this.UpdateDataAndShow();
          }
        }
      }
      else
        DebugHandler.Log((object) "Exception");
      this.ResetBtnsState();
    }
  }

  /// <summary>
  /// The truncated value 125 shows as 12.5 Inch, and anything truncating to zero or below shows 0.0
  /// Inch. Colour marks the difference from the baseline: white unchanged, yellow thicker, green
  /// thinner.
  /// </summary>
  private void UpdateATextShow(int textIndex)
  {
    if ((int) this.m_CurValues[textIndex] > 0)
      this.m_ValueTexts[textIndex].text = ((float) (int) this.m_CurValues[textIndex] / 10f).ToString("F1") + " Inch";
    else
      this.m_ValueTexts[textIndex].text = "0.0 Inch";
    int num1 = (int) this.m_CurValues[textIndex];
    int num2 = (int) this.m_SettedValues[textIndex];
    if (num1 == num2)
      this.m_ValueTexts[textIndex].color = this.MWhiteColor;
    else if (num1 > num2)
      this.m_ValueTexts[textIndex].color = this.MYellowColor;
    else
      this.m_ValueTexts[textIndex].color = this.MGreenColor;
  }

  /// <summary>
  /// If an add pushed displacement over the class maximum, this restores the snapshot taken at the
  /// start of the frame, recomputes, and shows an error message before redrawing the labels.
  /// </summary>
  private void UpdateDataAndShow()
  {
    this.m_LeftDisplacement = this.CountNewDisplacement();
    if (this.m_LeftDisplacement > Wars_Values.ShipInfo(this.m_CurShipInfo.shipClass).shipData[0].maxDisplace && this.m_IsPressAddBtn)
    {
      this.ChnangeValue(true);
      this.m_LeftDisplacement = this.CountNewDisplacement();
      MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(4906);
    }
    this.m_DisplacementText.text = this.m_LeftDisplacement.ToString() + "/" + (object) Wars_Values.ShipInfo(this.m_CurShipInfo.shipClass).shipData[0].maxDisplace;
    this.m_ChangeCostText.text = this.CountChangeCost().ToString();
    for (int textIndex = 0; textIndex < 6; ++textIndex)
      this.UpdateATextShow(textIndex);
  }

  /// <summary>
  /// With false it stores m_CurValues into m_lastValues; with true it restores them. Update calls
  /// it with false every frame, so a rollback undoes every step applied in the current frame.
  /// </summary>
  private void ChnangeValue(bool isReseted)
  {
    if (!isReseted)
    {
      for (int index = 0; index < this.m_CurValues.Length; ++index)
        this.m_lastValues[index] = this.m_CurValues[index];
    }
    else
    {
      for (int index = 0; index < this.m_CurValues.Length; ++index)
        this.m_CurValues[index] = this.m_lastValues[index];
    }
  }

  /// <summary>
  /// Starts from the ship's current displacement as reported by CommonFunc. For each value it adds
  /// the whole-unit change from baseline times the class weight per unit, belt for 0–2 and deck for
  /// 3–5. Example: with belt weight 5, raising front belt from 100 to 110 adds 50; a lowered value
  /// subtracts.
  /// </summary>
  private int CountNewDisplacement()
  {
    int num = 0;
    for (int index = 0; index < 6; ++index)
    {
      int displace = index >= 3 ? this.m_CurShipObjectData.shipData[0].armorWeightDeck : this.m_CurShipObjectData.shipData[0].armorWeightBelt;
      num += ((int) this.m_CurValues[index] - (int) this.m_SettedValues[index]) * displace;
    }
    return Singleton<CommonFunc>.Instance.GetCurrentShipDis(true) + num;
  }

  /// <summary>
  /// Increases are priced at the class cost rate and decreases at its sell rate, which gives a
  /// negative term. Example: belt +10 at cost 20 is 200, deck −10 at sell 8 is −80, total 120.
  /// </summary>
  private int CountChangeCost()
  {
    int num = 0;
    for (int index = 0; index < 6; ++index)
    {
      int num1 = (int) this.m_CurValues[index] - (int) this.m_SettedValues[index];
      int num2 = index >= 3 ? (num1 >= 0 ? this.m_CurShipObjectData.shipData[0].armorCostDeck : this.m_CurShipObjectData.shipData[0].armorSellDeck) : (num1 >= 0 ? this.m_CurShipObjectData.shipData[0].armorCostBelt : this.m_CurShipObjectData.shipData[0].armorSellBelt);
      num += num1 * num2;
    }
    return num;
  }

  private void ResetArmorValues()
  {
    for (int index = 0; index < 6; ++index)
      this.m_CurValues[index] = this.m_SettedValues[index];
  }

  private void ShowBeltAndDeckLines(int buttonIndex, bool isEnter)
  {
    switch (buttonIndex)
    {
      case 0:
        this.Lines[0].SetActive(isEnter);
        break;
      case 1:
        this.Lines[1].SetActive(isEnter);
        break;
      case 2:
        this.Lines[2].SetActive(isEnter);
        break;
      case 3:
        this.Lines[3].SetActive(isEnter);
        break;
      case 4:
        this.Lines[4].SetActive(isEnter);
        break;
      case 5:
        this.Lines[5].SetActive(isEnter);
        break;
      case 6:
        this.Lines[0].SetActive(isEnter);
        this.Lines[1].SetActive(isEnter);
        this.Lines[2].SetActive(isEnter);
        break;
      case 7:
        this.Lines[3].SetActive(isEnter);
        this.Lines[4].SetActive(isEnter);
        this.Lines[5].SetActive(isEnter);
        break;
    }
  }

  private void InitLines()
  {
    this.LastButtonIndex = 0;
    for (int index = 0; index < this.Lines.Length; ++index)
      this.Lines[index].SetActive(false);
  }

  private void OnEnterAddBtn(GameObject obj)
  {
    // The sound plays even when the enter is then ignored because m_IsExitBtn is still set.
    SourceManager2.ins.PlayAudioSound("UI_Armor_bonus");
    if (this.m_IsExitBtn)
      return;
    this.m_CurSelectBtnObj = obj;
    this.m_IsEnterBtn = true;
    this.m_IsPressAddBtn = true;
    DebugHandler.Log((object) ("进入Add:" + (object) UIContext.Get<int>(obj)));
    // Hides the previous button's lines before showing this one's, so only one group is
    // highlighted.
    this.ShowBeltAndDeckLines(this.LastButtonIndex, false);
    this.ShowBeltAndDeckLines(UIContext.Get<int>(obj), true);
    this.LastButtonIndex = UIContext.Get<int>(obj);
  }

  private void OnExitAddBtn(GameObject obj)
  {
    if (this.m_IsExitBtn)
      return;
    DebugHandler.Log((object) ("退出Add:" + (object) UIContext.Get<int>(obj)));
    // Update sees this flag on its next frame, applies any click step and clears the press.
    this.m_IsExitBtn = true;
    this.ShowBeltAndDeckLines(UIContext.Get<int>(obj), false);
  }

  private void OnEnterMinusBtn(GameObject obj)
  {
    SourceManager2.ins.PlayAudioSound("UI_Armor_reduction");
    if (this.m_IsExitBtn)
      return;
    this.m_CurSelectBtnObj = obj;
    this.m_IsEnterBtn = true;
    this.m_IsPressAddBtn = false;
    DebugHandler.Log((object) ("进入Minus:" + (object) UIContext.Get<int>(obj)));
    this.ShowBeltAndDeckLines(this.LastButtonIndex, false);
    this.ShowBeltAndDeckLines(UIContext.Get<int>(obj), true);
    this.LastButtonIndex = UIContext.Get<int>(obj);
  }

  private void OnExitMinusBtn(GameObject obj)
  {
    if (this.m_IsExitBtn)
      return;
    this.m_IsExitBtn = true;
    DebugHandler.Log((object) ("退出Minus:" + (object) UIContext.Get<int>(obj)));
  }

  private IEnumerator ResetBtnsState2()
  {
    yield return new WaitForSeconds(0.15f);
    this.m_IsEnterBtn = false;
    this.m_IsExitBtn = false;
    this.m_TimeCounter = 0.0f;
    this.m_CurSelectBtnObj = (GameObject) null;
  }

  /// <summary>
  /// Also clears m_IsExitBtn, which lets the enter handlers react again.
  /// </summary>
  private void ResetBtnsState()
  {
    this.m_IsEnterBtn = false;
    this.m_IsExitBtn = false;
    this.m_TimeCounter = 0.0f;
    this.m_CurSelectBtnObj = (GameObject) null;
  }

  /// <summary>
  /// Stops EventClass and the button listeners from calling into this panel after it is destroyed.
  /// </summary>
  private void OnDestroy()
  {
    this.RemoveDelegate();
  }

  private void OnClickFastGoldBtn(GameObject obj)
  {
    // Passes this panel to the store's fast gold purchase.
    UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold((BaseUIClass) this, false);
  }

  private void OnClickFastSilverBtn(GameObject obj)
  {
  }

  /// <summary>
  /// Holder for one ship's six armor values; dock and shipID start at -1.
  /// </summary>
  public class ARMORBUFFER
  {
    public int dock = -1;
    public int shipID = -1;
    public int deckArmorF;
    public int deckArmorM;
    public int deckArmorR;
    public int beltArmorF;
    public int beltArmorM;
    public int beltArmorR;
  }
}
