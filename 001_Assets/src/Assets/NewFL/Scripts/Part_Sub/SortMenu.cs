/*
 * Runs a sort-option menu whose checkboxes mirror bits in a BitFlagObject. SetSortPanel supplies
 * the flags, option labels and a close callback, and it must run before the menu is shown or
 * clicked; otherwise those handlers log an error. Clicking an option sets its bit and clears all
 * others. Showing the menu refreshes the checkboxes from the bits. Clicking the background calls
 * the callback and then hides the menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SortMenu : MonoBehaviour {
    /// <summary>
    /// Key into Wars_Values.stringsDic for the menu title.
    /// </summary>
    public const int SortMsg = 2031;

    public delegate void EndSortDel();

    public Text TitleText;
    public GameObject Body;
    public GameObject BKButton;
    public List<Text> SortTextList;
    public List<CheckBox> SortList;

    Text _optionNameText;

    GamePlayUtility.BitFlagObject _sortInfo;
    EndSortDel _endSortHandler;

    public void SetVisible(bool visible) {
        Body.SetActive(visible);
        BKButton.SetActive(visible);
        if (visible) {
            _updateOptions();
        }
    }

    /// <summary>
    /// Sets the sort panel.
    /// </summary>
    /// <param name="info">Info.排序屬性列表.</param>
    /// <param name="optionNameText">Option name text.表現當前屬性的文字</param>
    /// <param name="optionList">Option list.各排序屬性的名稱</param>

    public void SetSortPanel(GamePlayUtility.BitFlagObject info,
        Text optionNameText, List<string> optionList, EndSortDel func)
    {
        _endSortHandler = func;
        _sortInfo = info;
        _optionNameText = optionNameText;
        if(SortTextList!=null){
            // Only the shorter list is used: with 4 text slots and 3 names, the first three slots
            // get labels and the fourth keeps its text.
            for(int i=0; i<Mathf.Min(SortTextList.Count, optionList.Count); i++){
                SortTextList[i].text = optionList[i];
            }
        }
    }

    void _addNetworkEvent(){
        
    }

    void _removeNetworkEvent(){
        
    }

    void _addDelegate() {
        UGUIListener.Get(BKButton).onClick = _onLeave;
        for(int i = 0; i < SortList.Count; i++)
            UGUIListener.Get(SortList[i].gameObject).onClick = _onSortOptionClick;
    }

    void _removeDelegate() {
        UGUIListener.Get(BKButton).onClick = null;
        for(int i = 0; i < SortList.Count; i++)
            UGUIListener.Get(SortList[i].gameObject).onClick = null;
    }

    void _onLeave(GameObject obj){
        if(_endSortHandler != null)
            _endSortHandler();
        this.SetVisible(false);
    }

    void _onSortOptionClick(GameObject obj) {
        if(_sortInfo == null) {
            Debug.LogError("The sort info is null!!");
            return;
        }

        // Checkbox i corresponds to bit i, so clicking the third checkbox sets bit 2 true and
        // every other bit false, making the choice single-select.
        for(int i=0; i < SortList.Count; i++){
            if(SortList[i].gameObject == obj) {
                _sortInfo.SetBitStatus(i, true);
                SortList[i].SetEnable(true);
            }
            else {
                _sortInfo.SetBitStatus(i, false);
                SortList[i].SetEnable(false);
            }
        }
    }
        
    void _updateOptions(){
        if(_sortInfo == null) {
            Debug.LogError("The sort info is null!!");
            return;
        }

        for(int i=0; i < SortList.Count; i++){
            // Checkboxes are rebuilt from the bits rather than kept, so changes made to the flags
            // while the menu was hidden still show up.
            if(_sortInfo.GetBitStatus(i))
                SortList[i].SetEnable(true);
            else {
                SortList[i].SetEnable(false);
            }
        }

    }
    
    void Awake() {
        string title;
        // If the key is missing from the table, TitleText keeps its existing text.
        if(Wars_Values.stringsDic.TryGetValue(SortMsg, out title)){
            TitleText.text = title;
        }
        _addNetworkEvent();
        _addDelegate();
    }

    void OnDestroy() {
        _removeDelegate(); 
        _removeNetworkEvent();
    }
}
