/*
 * Lets the player pick officer cards to use up as material. SetOfficerAndGetOfficerMaterialCount
 * gathers candidates from OfficerDic into a same-ID list and a universal list and returns their
 * total. SetAllIcon lays out one pooled icon per candidate. Clicks toggle server IDs in the
 * selection, up to the required number, and each click tells IDCardPanel whether the selection is
 * exactly complete. Reset empties the candidates and the selection; hiding keeps them, so
 * SelectedCardServerID stays readable after close.
 */
using NorneDor;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MsgClass;

/// <summary>
/// 選官員素材 Panel
/// </summary>
public class SelectMaterialPanel : MonoBehaviour
{
    /// <summary>
    /// Keys for the confirm label and for the title template, which gets the required count
    /// inserted.
    /// </summary>
    public const int ConfirmMsg = 34;
    public const int TitleMsg = 2270;


    public Text TitleText;
    public Text ConfirmText;

    public OfficerIcon IconProtoType;

    public GameObject CloseBtn;
    public GameObject ConfirmBtn;
    public GameObject BlackBG;

    /// <summary>
    /// Returns the live selection list rather than a copy, so callers see later changes.
    /// </summary>
    public List<int> SelectedCardServerID { get { return _selectedCardServerID; } }

    /// <summary>
    /// Number of cards that must be picked; the selection stops growing once it reaches this.
    /// </summary>
    private int _requireNumber = 0;

    /// <summary>
    /// Icons cloned from IconProtoType; this pool only grows.
    /// </summary>
    private List<OfficerIcon> _iconList = new List<OfficerIcon>();
    private List<WarsOfficerInfo> _filtedOfficerList = new List<WarsOfficerInfo>(); //same job and ID
    private List<WarsOfficerInfo> _universalOfficerList = new List<WarsOfficerInfo>(); //no use job, but same rank
    private List<int> _selectedCardServerID = new List<int>();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        
    }

    /// <summary>
    /// 設定顯示與否
    /// </summary>
    public void SetVisible( bool isVisible )
    {
        gameObject.SetActive( isVisible );

        if( isVisible )
        {
            Init();
        }
    }

    /// <summary>
    /// reset function
    /// </summary>
    public void Reset()
    {
        _filtedOfficerList.Clear();
        _universalOfficerList.Clear();
        _selectedCardServerID.Clear();
        _requireNumber = 0;
    }

    /// <summary>
    /// 設定官員列表
    /// </summary>
    public int SetOfficerAndGetOfficerMaterialCount(int officerID, int rank, int upgradeCardServerID, int requireNum)
    {
        // Candidates are appended without clearing, so the lists hold only this call's results
        // when Reset ran first. The same-ID list skips the card being upgraded. Officers with Job
        // 0 qualify by rank alone, and that test does not skip the upgrade card.
        foreach (KeyValuePair<int, WarsOfficerInfo> info in Wars_Values.p_data.OfficerDic)
        {
            if (info.Value.ID == officerID)
            {
                if (info.Value.ServerID != upgradeCardServerID)
                    _filtedOfficerList.Add(info.Value);
            }

            if (info.Value.Job == 0)
            {
                if (info.Value.Rank == rank)
                    _universalOfficerList.Add(info.Value);
            }
        }

        _requireNumber = requireNum;

        TitleText.text = GamePlayUtility.StringReplaceString(TitleMsg, new string[] { _requireNumber.ToString() });

        // For example, 3 same-ID cards and 2 universal cards return 5.
        return _filtedOfficerList.Count + _universalOfficerList.Count;
    }

    /// <summary>
    /// 顯示icon
    /// </summary>
    public void SetAllIcon()
    {
        // safty check
        int listCount = _iconList.Count;
        int filterCount = _filtedOfficerList.Count + _universalOfficerList.Count;
        // With no candidates, the existing icons are left as they are.
        if (filterCount <= 0) return;


        //if card quantity bigger than current quantity, create new ones
        if (listCount < filterCount)
        {
            // Only the shortfall is created: with 3 pooled icons and 5 candidates, 2 are made,
            // each parented and scaled like the prototype.
            for (int i = 0; i < filterCount - listCount; i++)
            {
                _iconList.Add(Instantiate<OfficerIcon>(IconProtoType).GetComponent<OfficerIcon>());

                // A clone without the component is dropped, and creation stops early.
                if (_iconList[_iconList.Count - 1] == null)
                {
                    _iconList.RemoveAt(_iconList.Count - 1);
                    Debug.LogError("Can not create icon!! script: SelectMaterialPanel");
                    break;
                }

                _iconList[_iconList.Count - 1].gameObject.transform.SetParent(IconProtoType.transform.parent);
                _iconList[_iconList.Count - 1].gameObject.transform.localScale = IconProtoType.transform.localScale;
            }
        }

        //disable all icon
        for (int i = 0; i < _iconList.Count; i++)
        {
            // Every pooled icon is hidden first, so surplus icons from a longer earlier list stay
            // hidden.
            _iconList[i].gameObject.SetActive(false);
        }

        //set icon
        int iconIndex = 0;
        // Same-ID candidates take the first icons and universal ones follow, with iconIndex
        // continuing across both loops. Highlighting is restored from _selectedCardServerID, so
        // earlier picks stay marked.
        for (int a = 0; a < _filtedOfficerList.Count; a++)
        {
            _iconList[iconIndex].SetItem(_filtedOfficerList[a]);
            _iconList[iconIndex].RegistClickCallback(_onSelectOfficerMaterialIcon);

            if (_selectedCardServerID.Contains(_filtedOfficerList[a].ServerID))
                _iconList[iconIndex].SetSelectedEffect(true);
            else
                _iconList[iconIndex].SetSelectedEffect(false);

            iconIndex++;
        }

        for (int a = 0; a < _universalOfficerList.Count; a++)
        {
            _iconList[iconIndex].SetItem(_universalOfficerList[a]);
            _iconList[iconIndex].RegistClickCallback(_onSelectOfficerMaterialIcon);

            if (_selectedCardServerID.Contains(_universalOfficerList[a].ServerID))
                _iconList[iconIndex].SetSelectedEffect(true);
            else
                _iconList[iconIndex].SetSelectedEffect(false);

            iconIndex++;
        }
    }

    public bool IsSelectEnough()
    {
        // An exact match is required; fewer picks than required returns false.
        return _selectedCardServerID.Count == _requireNumber ? true : false;
    }

    private void _addNetworkEvent()
    {

    }

    private void _removeNetworkEvent()
    {

    }

    /// <summary>
    /// 加入delegate
    /// </summary>
    private void _addDelegate()
    {
        UGUIListener.Get(CloseBtn).onClick = _onClose;
        // Confirm and close both only hide the panel; the result is read through
        // SelectedCardServerID.
        UGUIListener.Get(ConfirmBtn).onClick = _onClose;
        UGUIListener.Get(BlackBG).onClick = _onClose;
    }

    /// <summary>
    /// 移除delegate
    /// </summary>
    private void _removeDelegate()
    {
        UGUIListener.Get(CloseBtn).onClick = _onClose;
        UGUIListener.Get(ConfirmBtn).onClick = _onClose;
        UGUIListener.Get(BlackBG).onClick = null;
    }

    /// <summary>
    /// 選擇材料卡片 onclick
    /// </summary>
    private void _onSelectOfficerMaterialIcon(OfficerIcon icon)
    {
        // A selected card can always be removed, but a new one is added only while below the
        // requirement. With 2 required and 2 picked, clicking a third card changes nothing.
        if (_selectedCardServerID.Contains(icon.GetServerID()))
        {
            _selectedCardServerID.Remove(icon.GetServerID());
            icon.SetSelectedEffect(false);
        }
        else if (_selectedCardServerID.Count < _requireNumber)
        {
            _selectedCardServerID.Add(icon.GetServerID());
            icon.SetSelectedEffect(true);
        }

        IDCardPanel IDPanel = UIManager.ins.GetCompByName<IDCardPanel>(IDCardPanel.UIName);
        if (IDPanel != null)
        {
            // IDCardPanel is updated after every click, ignored ones included, with whether the
            // count equals the requirement.
            IDPanel.UpdateSelectOfficerMaterialStatus((_selectedCardServerID.Count == _requireNumber) ? true : false);
        }
    }

    /// <summary>
    /// close onclick
    /// </summary>
    private void _onClose(GameObject obj)
    {
        SetVisible(false);
    }

    void Awake()
    {
        string tString;
        Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out tString);
        ConfirmText.text = tString;

        _addNetworkEvent();
        _addDelegate();
    }

    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
}
