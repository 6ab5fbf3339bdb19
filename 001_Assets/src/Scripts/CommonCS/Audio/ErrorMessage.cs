/*
 * Shows error messages on a pool of Text labels used as a ring buffer, with at most three visible
 * at once, each fading out on its own timer. Messages arrive as a string-table ID, as a server
 * error code looked up in the CommonErrCode config, or as raw text, and all of them end in the
 * string overloads of SetErrorMsg. Those overloads write the next slot, hide the oldest visible
 * one once past the limit, and reorder GridRoot's children. Update counts the timers down and
 * hides expired labels. _index, _nowShowCount and _timerDic are the state shared between these
 * paths.
 */
using NorneDor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ErrorMessage : MonoSingleton<ErrorMessage> {

    private const int _maxShowCount = 3;
    private const float _showTime = 3f;

    public GameObject GridRoot;
    public List<Text> MessageList = new List<Text>();
    private int _index = 0;
    private int _nowShowCount = 0;
    Color _tmpColor = new Color();
    /// <summary>
    /// Seconds left per slot index; a slot has a key only after it has been shown once, and 0 marks
    /// it hidden.
    /// </summary>
    Dictionary<int, float> _timerDic = new Dictionary<int, float>();
    public void Init() {
        for(int i = 0; i < MessageList.Count; i++)
            MessageList[i].text = string.Empty;
    }
    /// <summary>
    /// A missing ID leaves errorMsg null; the error is logged and the call still goes on, so an
    /// empty label is shown.
    /// </summary>
    public void SetErrorMsg(int msgID) {
        string errorMsg;
        Wars_Values.stringsDic.TryGetValue(msgID, out errorMsg);
        if(string.IsNullOrEmpty(errorMsg)) {
            Debug.LogError("Can't find error message ID: " + msgID);
        }
        SetErrorMsg(errorMsg);
    }
    public void SetErrorMsgByServerCode(int errorCode) {
        // Only codes present in the config are shown; other codes are logged and nothing is
        // displayed.
        if(Singleton<CfgMgr>.Instance.GetUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode).ContainsKey(errorCode))
            SetErrorMsg(Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, errorCode).Value);
        else {
            Debug.LogError("Can't find error code: " + errorCode);
        }
    }

    public void SetErrorMsg(string msg) {
        // With no labels, or an _index out of range, the text goes only to the Unity log.
        if(MessageList.Count <= 0 || _index >= MessageList.Count) {
            Debug.LogError(msg);
            return;
        }
        MessageList[_index].text = msg;
        _setTmpColor(MessageList[_index].color, 1);
        MessageList[_index].gameObject.SetActive(true);
        _timerDic[_index] = _showTime;
        _nowShowCount++;
        // Past three visible labels the oldest is hidden: with 5 labels and _index 3 that is (3 -
        // 3 + 5) % 5 = 0, the slot written three calls earlier.
        if(_nowShowCount > _maxShowCount) {
            int poisition = (_index - _maxShowCount + MessageList.Count) % MessageList.Count;
            // Moving the label under GridRoot's parent takes it out of the grid, and its zero
            // timer makes Update skip it.
            MessageList[poisition].gameObject.transform.SetParent(GridRoot.transform.parent);
            MessageList[poisition].gameObject.SetActive(false);
            _timerDic[poisition] = 0;
            _nowShowCount--;
        }
        _index = (_index + 1) % MessageList.Count;
        // Walks back from the newest slot: with _index 4 and three visible, slots 3, 2 and 1 are
        // detached and re-added in that order, so each becomes GridRoot's last child and the
        // newest ends up first.
        for(int i = 1; i <= _nowShowCount; i++) {
            int poisition = (i * -1 + _index + MessageList.Count) % MessageList.Count;
            MessageList[poisition].gameObject.transform.SetParent(GridRoot.transform.parent);
            MessageList[poisition].gameObject.transform.SetParent(GridRoot.transform);
        }
    }

    /// <summary>
    /// Same steps as SetErrorMsg(string), but the label stays for ShowTime seconds instead of
    /// three.
    /// </summary>
    public void SetErrorMsg( string msg , int ShowTime ) {

        if(MessageList.Count <= 0 || _index >= MessageList.Count){
            Debug.LogError( msg );
            return;
        }
        MessageList[_index].text = msg;
        _setTmpColor( MessageList[_index].color , 1 );
        MessageList[_index].gameObject.SetActive( true );
        _timerDic[_index] = ShowTime;
        _nowShowCount++;
        if( _nowShowCount > _maxShowCount ) {
            int poisition = ( _index - _maxShowCount + MessageList.Count ) % MessageList.Count;
            MessageList[poisition].gameObject.transform.SetParent( GridRoot.transform.parent );
            MessageList[poisition].gameObject.SetActive( false );
            _timerDic[poisition] = 0;
            _nowShowCount--;
        }
        _index = (_index + 1) % MessageList.Count;
        for( int i = 1 ; i <= _nowShowCount ; i++ ) {
            int poisition = ( i * -1 + _index + MessageList.Count ) % MessageList.Count;
            MessageList[poisition].gameObject.transform.SetParent( GridRoot.transform.parent );
            MessageList[poisition].gameObject.transform.SetParent( GridRoot.transform );
        }

    }

    private void _setTmpColor(Color tc,float alpha){
        _tmpColor.r = tc.r;
        _tmpColor.g = tc.g;
        _tmpColor.b = tc.b;
        _tmpColor.a = alpha;
    }

    /// <summary>
    /// The label pool survives scene loads together with this object.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void Update() {
        // Slots never shown have no timer key and are skipped; expired ones hold 0 and fail the
        // check.
        if(_nowShowCount > 0) {
            for(int i = 0; i < MessageList.Count; i++) {
                if(!_timerDic.ContainsKey(i))
                {
                    continue;
                }
                if(_timerDic[i] > 0.0001f) {
                    _timerDic[i] -= Time.deltaTime;
                    // On expiry the label leaves the grid and the visible count drops, which frees
                    // room under the three-label limit.
                    if(_timerDic[i] <= 0.0001f) {
                        MessageList[i].gameObject.transform.SetParent(GridRoot.transform.parent);
                        MessageList[i].gameObject.SetActive(false);
                        _timerDic[i] = 0;
                        _nowShowCount--;
                    }
                    else {
                        // Alpha follows the seconds left, so it falls below 1 only in the label's
                        // final second.
                        _setTmpColor(MessageList[i].color, _timerDic[i]);
                        MessageList[i].color = _tmpColor;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The base call sets the shared quitting flag, after which
    /// MonoSingleton&lt;ErrorMessage&gt;.Instance returns null.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();
        
    }
}
