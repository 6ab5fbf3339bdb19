/*
 * Drives a filter panel made of checkbox groups whose selection is stored in the FilterBitFlagInfo
 * passed to SetFilterPanel. In each group the last checkbox is the "all" option, and IsChooseAll
 * records whether it is on. Each other box i maps to bit i of that group's OptionBitFlag. A click
 * toggles a bit, and the group falls back to "all" when its flag value becomes zero or matches
 * GetMaxOptionBitFlagValue. SetVisible(true) repaints the boxes from the info, and the close
 * button runs the end callback and then hides the panel. Awake sets the "all" labels and wires the
 * click handlers, and OnDestroy unwires them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FilterMenu : BaseUIClass 
{
    /// <summary> 顯示全部選項之字串的MsgBtn </summary>
    public const int TheAllMsg = 15002;

    /// <summary> 關閉按鈕 </summary>
    public GameObject CloseButton;
    /// <summary> Filter的本體Body </summary>
    public GameObject Body;

    /// <summary> Filter Group列表 </summary>
    [SerializeField]
    private List<FilterGroup> _filterGroupList;

    /// <summary> 存放存取刷新Filters資訊的Class </summary>
    private GamePlayUtility.FilterBitFlagInfo _filterInfo;

    /// <summary> 關閉Filger時所要做的Call Back方法 </summary>
    private EndFilterDel _endFilterHandler;

    /// <summary>
    /// Filter種類資料class
    /// </summary>
    public class FilterData
    {
        /// <summary> Filter資訊 </summary>
        public GamePlayUtility.FilterBitFlagInfo FilterBitFlag;
        /// <summary> Filter類別字串 </summary>
        public List<string> TitleType = new List<string>();
        /// <summary> Filter選項字串 </summary>
        public List<List<string>> OptionNames = new List<List<string>>(); 
    }

    /// <summary>
    /// Filter主要的元件資訊
    /// </summary>
    [System.Serializable]
    private class FilterGroup
    {
        /// <summary> Group的分類字串 </summary>
        public Text TypeText;
        /// <summary> 全部類字串 </summary>
        public Text TheAllText;
        /// <summary> 所有選項的顯示字串 </summary>
        public List<Text> OptionList;
        /// <summary> 可選擇選項清單 </summary>
        public List<CheckBox> CheckBoxList;
    }

    /// <summary>
    /// Filter Menu結束函式的型態
    /// </summary>
    public delegate void EndFilterDel();

    /// <summary>
    /// 設定Filter選單是否顯示
    /// </summary>
    /// <param name="visible"></param>
    public override void SetVisible(bool visible)
    {
        // Hiding leaves the checkboxes as they are. Showing repaints them from _filterInfo, so
        // SetFilterPanel should come before the first SetVisible(true); otherwise _updateOptions
        // only logs an error.
        Body.SetActive(visible);
        CloseButton.SetActive(visible);
        if (visible)
        {
            _updateOptions();
        }
    }

    /// <summary>
    /// 取得Filter Menu是否顯示
    /// </summary>
    public bool GetVisible()
    {
        return Body.activeSelf;
    }

    /// <summary>
    /// 設定Filter資料
    /// </summary>
    /// <param name="data"></param>
    /// <param name="func"></param>
    public void SetFilterPanel(FilterData data, EndFilterDel func)
    {
        // Labels are written here right away, but checkbox states are painted only when the panel
        // is next shown.
        _endFilterHandler = func;

        _filterInfo = data.FilterBitFlag;

        // The loop is bounded by the shorter list, so extra titles are ignored and groups without
        // a title keep their current text.
        for (int i = 0; i < Mathf.Min(data.TitleType.Count, _filterGroupList.Count); i++)
        {
            if (_filterGroupList[i].TypeText != null)
            {
                _filterGroupList[i].TypeText.text = data.TitleType[i];
            }
        }

        for (int i = 0; i < Mathf.Min(_filterGroupList.Count, data.OptionNames.Count); i++)
        {
            if (_filterGroupList[i].OptionList != null)
            {
                // The same clamp applies inside each group. With 3 label slots and 5 names, only
                // the first 3 names are shown.
                for (int j = 0; j < Mathf.Min(_filterGroupList[i].OptionList.Count, data.OptionNames[i].Count); j++)
                {
                    if (_filterGroupList[i].OptionList[j] != null)
                    {
                        _filterGroupList[i].OptionList[j].text = data.OptionNames[i][j];
                    }
                }
            }
        }
    }

    /// <summary>
    /// 取得Options最大有效選項的BitFlagValue
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetMaxOptionBitFlagValue(int index)
    {
        int max = -1;

        if (index >= 0 && index < _filterGroupList.Count)
        {
            // The loop stops before the last checkbox, because that is the group's "all" option
            // and has no bit of its own.
            for (int i = 0; i < _filterGroupList[index].CheckBoxList.Count - 1; i++)
            {
                max = max | (1 << i);
            }
        }
        return max;
    }

    /// <summary>
    /// 關閉Filter選單事件的處理
    /// </summary>
    /// <param name="obj"></param>
    void _onLeave(GameObject obj)
    {
        // The callback runs before the panel is hidden, so the handler still sees Body active.
        if (_endFilterHandler != null)
        {
            _endFilterHandler();
        }
        SetVisible(false);
    }

    /// <summary>
    /// Filter Options選項被點時的事件處理
    /// </summary>
    /// <param name="obj"></param>
    void _onFilterOptionClick(GameObject obj)
    {
        if (_filterInfo == null)
        {
            Debug.LogError("The filter info is null!!");
            return;
        }

        int index = -1;

        // The matching group is found by object identity. There is no break, so if an object sat
        // in several groups, the last match would win.
        for (int i = 0; i < _filterGroupList.Count; i++)
        {
            for (int j = 0; j < _filterGroupList[i].CheckBoxList.Count; j++)
            {
                if (_filterGroupList[i].CheckBoxList[j] != null && _filterGroupList[i].CheckBoxList[j].gameObject == obj)
                {
                    index = i;
                }
            }
        }

        // Clicks from objects that belong to no group are ignored.
        if (index < 0)
        {
            return;
        }

        for (int i = 0; i < _filterGroupList[index].CheckBoxList.Count; i++)
        {
            if (_filterGroupList[index].CheckBoxList[i] != null && _filterGroupList[index].CheckBoxList[i].gameObject == obj)
            {
                // Clicking "all" selects it and returns. Clicking it again keeps it on, so it can
                // only be turned off by picking a single option.
                if (i == _filterGroupList[index].CheckBoxList.Count - 1)
                {
                    _filterInfo.IsChooseAll[index] = true;
                    _setFilterOptionAll(index);

                    return;
                }
                else
                {
                    // Leaving the "all" state starts from an empty flag, so the clicked option
                    // becomes the only one selected. Example: with "all" on, a click on option 1
                    // clears the value to 0, turns the "all" box off, reads bit 1 as false and
                    // sets it, which leaves the value at 2.
                    if (_filterInfo.IsChooseAll[index])
                    {
                        _filterInfo.OptionBitFlag[index].BitFlagValue = 0;
                        if (_filterGroupList[index].CheckBoxList[_filterGroupList[index].CheckBoxList.Count - 1] != null)
                        {
                            _filterGroupList[index].CheckBoxList[_filterGroupList[index].CheckBoxList.Count - 1].SetEnable(false);
                        }
                        _filterInfo.IsChooseAll[index] = false;
                    }

                    // The box is toggled to match the new bit. A box that was on is turned off,
                    // and its bit is cleared.
                    bool isChoose = _filterInfo.OptionBitFlag[index].GetBitStatus(i);

                    _filterInfo.OptionBitFlag[index].SetBitStatus(i, !isChoose);

                    _filterGroupList[index].CheckBoxList[i].SetEnable(!isChoose);

                    // Deselecting the last chosen option leaves the value at 0, so the group
                    // returns to "all" instead of having nothing selected.
                    if (_filterInfo.OptionBitFlag[index].BitFlagValue == 0 || _filterInfo.OptionBitFlag[index].BitFlagValue == GetMaxOptionBitFlagValue(index))
                    {
                        // This fallback runs only when the group's last slot holds a checkbox.
                        if (_filterGroupList[index].CheckBoxList[_filterGroupList[index].CheckBoxList.Count - 1] != null)
                        {
                            _filterInfo.IsChooseAll[index] = true;
                            _setFilterOptionAll(index);
                        }
                    }
                }
                return;
            }
        }
        return;
    }

    /// <summary>
    /// 設定Filter所有有效選線都被選擇後的處理
    /// </summary>
    /// <param name="index"></param>
    void _setFilterOptionAll(int index)
    {
        if (_filterInfo == null)
        {
            Debug.LogError("The filter info is null!!");
            return;
        }

        if (index < 0 || index >= _filterGroupList.Count)
        {
            return;
        }
        // Every box is cleared first, including the "all" box. Only the "all" box is then turned
        // back on, so the individual options appear off while "all" is selected.
        for (int i = 0; i < _filterGroupList[index].CheckBoxList.Count; i++)
        {
            if (_filterGroupList[index].CheckBoxList[i] != null)
            {
                _filterGroupList[index].CheckBoxList[i].SetEnable(false);
            }
        }

        _filterInfo.OptionBitFlag[index].BitFlagValue = GetMaxOptionBitFlagValue(index);

        if (_filterGroupList[index].CheckBoxList[_filterGroupList[index].CheckBoxList.Count - 1] != null)
        {
            _filterGroupList[index].CheckBoxList[_filterGroupList[index].CheckBoxList.Count - 1].SetEnable(true);
        }
    }

    /// <summary>
    /// 把所有Filter Options是否被選中的畫面於畫面上重刷一遍
    /// </summary>
    void _updateOptions()
    {
        if (_filterInfo == null)
        {
            Debug.LogError("The filter info is null!!");
            return;
        }
        // Iteration follows the entries in IsChooseAll. Groups past the end of _filterGroupList
        // are skipped by the range checks here and in _setFilterOptionAll.
        for (int i = 0; i < _filterInfo.IsChooseAll.Count; i++)
        {
            if (_filterInfo.IsChooseAll[i])
            {
                _setFilterOptionAll(i);
            }
            else
            {
                if (i >= 0 && i < _filterGroupList.Count)
                {
                    // Each option box mirrors its own bit. The loop stops at Count - 1, so it
                    // never sets the "all" box in this branch.
                    for (int j = 0; j < _filterGroupList[i].CheckBoxList.Count - 1; j++)
                    {
                        if (_filterGroupList[i].CheckBoxList[j] != null)
                        {
                            if (_filterInfo.OptionBitFlag[i].GetBitStatus(j))
                            {
                                _filterGroupList[i].CheckBoxList[j].SetEnable(true);
                            }
                            else
                            {
                                _filterGroupList[i].CheckBoxList[j].SetEnable(false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 註冊網路監聽
    /// </summary>
    void _addNetworkEvent()
    { }

    /// <summary>
    /// 反註冊網路監聽
    /// </summary>
    void _removeNetworkEvent()
    { }

    /// <summary>
    /// 註冊UI BtnEvent
    /// </summary>
    void _addDelegate()
    {
        // Assigning onClick replaces any handler already on these objects. All boxes share one
        // handler, which identifies the box from the object it is passed.
        UGUIListener.Get(CloseButton).onClick = _onLeave;
        for (int i = 0; i < _filterGroupList.Count; i++)
        {
            for (int j = 0; j < _filterGroupList[i].CheckBoxList.Count; j++)
            {
                if (_filterGroupList[i].CheckBoxList[j] != null)
                {
                    UGUIListener.Get(_filterGroupList[i].CheckBoxList[j].gameObject).onClick = _onFilterOptionClick;
                }
            }
        }
    }

    /// <summary>
    /// 反註冊UI BtnEvent
    /// </summary>
    void _removeDelegate()
    {
        // Sets the same listeners to null, matching what _addDelegate assigned.
        UGUIListener.Get(CloseButton).onClick = null;
        for (int i = 0; i < _filterGroupList.Count; i++)
        {
            for (int j = 0; j < _filterGroupList[i].CheckBoxList.Count; j++)
            {
                if (_filterGroupList[i].CheckBoxList[j] != null)
                {
                    UGUIListener.Get(_filterGroupList[i].CheckBoxList[j].gameObject).onClick = null;
                }
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        string atAllMsg;
        // If the key is missing, the "all" labels keep whatever text the scene gave them.
        if (Wars_Values.stringsDic.TryGetValue(TheAllMsg, out atAllMsg))
        {
            for (int i = 0; i < _filterGroupList.Count; i++)
            {
                if (_filterGroupList[i].TheAllText != null)
                {
                    _filterGroupList[i].TheAllText.text = atAllMsg;
                }
            }
        }

        _addNetworkEvent();
        // Clicks are live from Awake onward, before any SetFilterPanel call. The null check on
        // _filterInfo in the click handler covers that window.
        _addDelegate();
    }

    void Start()
    { }

    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
}
