/*
 * Shows the crew of the ship in the selected dock on two tabs, officers and pilots, by filling a
 * pool of OfficerSlotPanel clones from that ship's officers or pilots array. Switching tabs reruns
 * _updateUI, which grows and refills the slots, as do server replies for hangar info, officer
 * removal and appointment. Each slot reads the current tab back to choose inventory mode and the
 * appointment's upType. The pilot tab is refused with an error message when the ship class has no
 * plane squads.
 */
using UnityEngine;
using System.Collections.Generic;
using NorneDor;
using UnityEngine.UI;

/// <summary>
/// 船艦查看 panel
/// </summary>
public class ShipOfficerPanel : BaseUIClass
{
    /// <summary>
    /// String keys for the two tab labels and for the no-pilot error message.
    /// </summary>
    public const int OfficerMsg = 695;
    public const int PilotMsg = 2042;
    public const int NoPilotShipMsg = 2271;

    /// <summary>
    /// The values start at 1 so that the tab index + 1 equals the type. The Ship tab must come
    /// first in _tabList and Aircraft second.
    /// </summary>
    public enum OpenPanelType
    {
        Ship = 1,
        Aircraft = 2,
    }

    public OfficerSlotPanel OfficerSlotPrototype;

    public Text Tab1Text;
    public Text Tab2Text;

    [SerializeField]
    private GameObject _selectedBK;
    [SerializeField]
    private List<GameObject> _tabList;

    /// <summary>
    /// True when the ship's first plane entry has MaxSquad above 0. It is set in _updateUI and
    /// checked before switching to the pilot tab.
    /// </summary>
    private bool _isActivePilot = false;
    private OpenPanelType _nowType = OpenPanelType.Ship;
    /// <summary>
    /// A slot pool shared by both tabs; it grows to the larger of 5 and MaxSquad and never shrinks.
    /// </summary>
    private List<OfficerSlotPanel> _officerSlotList = new List<OfficerSlotPanel>();

    /// <summary>
    /// panel 初始化
    /// </summary>
    public void Init()
    {
        // Every opening starts on the officer tab.
        SetOpenTypeAndShipClass( OpenPanelType.Ship );
    }

    /// <summary>
    /// 設定顯示與否
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        // With no dock selected, the call returns without changing visibility either way.
        if (Wars_Values.p_data.GetDockSelected() < 0)
            return;

        this.gameObject.SetActive(isVisible);

        if (isVisible)
        {
            Init();
            // The return bar is switched to ship-officer mode with this panel as its target.
            UIManager.ins.GetCompByName<ReturnPanel>(ReturnPanel.UIName).SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.ShipOfficer, this);
        }
    }

    public void SetOpenTypeAndShipClass(OpenPanelType type)
    {
        _nowType = type;
        // Passing false for worldPositionStays keeps the highlight's local layout under the new
        // tab. As first sibling it is drawn behind the tab's other children.
        _selectedBK.transform.SetParent(_tabList[ (int)_nowType - 1 ].transform, false);
        _selectedBK.transform.SetAsFirstSibling();

        _updateUI();
    }

    public OpenPanelType GetOpenType()
    {
        return _nowType;
    }

    private void _addNetworkEvent()
    {
        //監聽船庫列表封包(0:NetToDB_GetPlayerHangarList)
        EventClass.AddListener(SToCEventCode.GetHangarInfo, _receiveGetPlayerShipDetail);
        // The ModifyOfficer and UpOfficer replies answer requests sent from OfficerSlotPanel;
        // every reply refreshes the slots.
        EventClass.AddListener(SToCEventCode.ModifyOfficer, _receiveModifyOfficer );
        EventClass.AddListener(SToCEventCode.UpOfficer, _receiveUpOfficer);
    }

    private void _removeNetworkEvent()
    {
        EventClass.RemoveListener(SToCEventCode.GetHangarInfo, _receiveGetPlayerShipDetail);
        EventClass.RemoveListener(SToCEventCode.ModifyOfficer, _receiveModifyOfficer );
        EventClass.RemoveListener(SToCEventCode.UpOfficer, _receiveUpOfficer);
    }

    /// <summary>
    /// 加入delegate
    /// </summary>
    private void _addDelegate()
    {
        if (_tabList != null)
        {
            for (int a = 0; a < _tabList.Count; a++)
            {
                UGUIListener.Get(_tabList[a]).onClick = _onClickTab;
            }
        }
    }

    /// <summary>
    /// 移除delegate
    /// </summary>
    private void _removeDelegate()
    {
        if (_tabList != null)
        {
            for (int a = 0; a < _tabList.Count; a++)
            {
                UGUIListener.Get(_tabList[a]).onClick = null;
            }
        }
    }

    /// <summary>
    /// 取得船資料封包
    /// </summary>
    private void _receiveGetPlayerShipDetail(SessionData sd)
    {
        _updateUI();
    }

    /// <summary>
    /// 修改官員封包
    /// </summary>
    private void _receiveModifyOfficer( SessionData sd )
    {
        _updateUI();
    }

    /// <summary>
    /// 任命官員封包
    /// </summary>
    private void _receiveUpOfficer( SessionData sd )
    {
        _updateUI();

        //////update aboard
        OfficerInventoryPanel inInvPanel = UIManager.ins.GetCompByName<OfficerInventoryPanel>(OfficerInventoryPanel.UIName);
        // After an appointment, the inventory filter is reapplied for the current tab and the
        // ship's nation, the same arguments the slot uses when opening it.
        inInvPanel.SetAboardFilter(_nowType, Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipInfo.nationID);
    }

    /// <summary>
    /// 點選 tab onclick
    /// </summary>
    private void _onClickTab(GameObject obj)
    {
        // IndexOf returns -1 for an unknown object, giving 0, which matches no type, so nothing
        // changes. Tab 0 maps to Ship and tab 1 to Aircraft.
        int idx = _tabList.IndexOf(obj) + 1;

        //no pilot
        if( idx == (int)OpenPanelType.Aircraft && _isActivePilot == false )
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NoPilotShipMsg);
            return;
        }

        // Clicking the current tab again does nothing.
        if (idx > 0 && _nowType != (OpenPanelType)idx)
            SetOpenTypeAndShipClass( (OpenPanelType)idx );
    }

    private void _updateUI()
    {
        // Skipped while hidden, so replies that arrive while the panel is closed do no work;
        // SetVisible refreshes on the next opening through Init.
        if (gameObject.activeSelf == false || Wars_Values.p_data.GetDockSelected() < 0 || Wars_Values.p_data.GetDockSelected() >= Wars_Values.p_data.p_dockOwned)
            return;

        int shipClass = -1;
        int maxSquad = 0;

        shipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;

        if( shipClass < 0 )
            return;

        Wars_ObjectData shipInfo = Wars_Values.ShipInfo(shipClass);
        // Only the first plane entry's MaxSquad is used; missing ship info or plane data leaves it
        // at 0.
        if (shipInfo != null && shipInfo.planeData != null && shipInfo.planeData.Length > 0)
            maxSquad = shipInfo.planeData[0].MaxSquad;

        if (maxSquad <= 0)
            _isActivePilot = false;
        else
            _isActivePilot = true;

        switch (_nowType)
        {
            case OpenPanelType.Ship:
            {
                // The officer tab always uses 5 slots, filled from officers[0] to officers[4].
                if( _officerSlotList.Count < 5 )
                {
                    for( int i = _officerSlotList.Count ; i < 5 ; ++i )
                    {
                        OfficerSlotPanel info = Instantiate<OfficerSlotPanel>(OfficerSlotPrototype).GetComponent<OfficerSlotPanel>();
                        info.gameObject.SetActive(false);

                        info.gameObject.transform.SetParent(OfficerSlotPrototype.transform.parent);
                        info.gameObject.transform.localScale = OfficerSlotPrototype.transform.localScale;

                        _officerSlotList.Add( info );
                    }
                }

                // All slots are hidden first, and SetOfficerInfo reactivates each one it fills, so
                // extra slots from the pilot tab stay hidden.
                for( int i = 0 ; i < _officerSlotList.Count ; ++i )
                    _officerSlotList[i].gameObject.SetActive( false );

                for( int i = 0 ; i < 5 ; i++ )
                {
                    _officerSlotList[i].SetOfficerInfo( i, Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].officers[i] );
                }
            }
            break;

            case OpenPanelType.Aircraft:
            {
                //the slot count > 0
                if( maxSquad > 0 )
                {
                    // For example, MaxSquad 3 with 5 pooled slots creates none and fills slots 0
                    // to 2 from pilots[0] to pilots[2].
                    if( _officerSlotList.Count < maxSquad )
                    {
                        for( int i = _officerSlotList.Count ; i < maxSquad ; ++i )
                        {
                            OfficerSlotPanel info = Instantiate<OfficerSlotPanel>(OfficerSlotPrototype).GetComponent<OfficerSlotPanel>();
                            info.gameObject.SetActive(false);

                            info.gameObject.transform.SetParent(OfficerSlotPrototype.transform.parent);
                            info.gameObject.transform.localScale = OfficerSlotPrototype.transform.localScale;

                            _officerSlotList.Add( info );
                        }
                    }

                    for( int i = 0 ; i < _officerSlotList.Count ; ++i )
                        _officerSlotList[i].gameObject.SetActive( false );

                    for( int i = 0 ; i < maxSquad ; i++ )
                    {
                        _officerSlotList[i].SetOfficerInfo( i, Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].pilots[i] );
                    }
                }
            }
            break;
        }
    }

    void Awake()
    {
        // The prototype's buttons and info board are hidden before any clone is made, and
        // Instantiate copies that state into each clone.
        OfficerSlotPrototype.Init();

        string tString;
        Wars_Values.stringsDic.TryGetValue(OfficerMsg, out tString);
        Tab1Text.text = tString;

        Wars_Values.stringsDic.TryGetValue(PilotMsg, out tString);
        Tab2Text.text = tString;

        _addDelegate();
        _addNetworkEvent();
    }

    void OnDestroy()
    {
        _removeNetworkEvent();
        _removeDelegate();
    }
}
