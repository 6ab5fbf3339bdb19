/*
 * Controls the announcement panel. Awake wires the system button, close button and background
 * clicks and stores the instance in _ins. Start then shows or hides the panel based on
 * Wars_Values.content. The first run with text opens the content at once and clears
 * Wars_Values.isFirsted; later runs show only the button, and clicking it toggles the content.
 * SetNoticePanel fetches the notice text over WWW from a per-channel path and fills the same
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NoticePanelCtrl : BaseUIClass
{
    public GameObject SysBtn;
    public GameObject CloseBtn;
    public GameObject Bg;
    public Text TipText;
    public Text ContentText;
    public RectTransform TextParent_Rect;
    public GameObject ContentObj;

    public static NoticePanelCtrl _ins;

    private string webBaseUrl = "http://res.gamestudio.example/resource/game/31065/NFL/";
    void Awake()
    {
        _ins = this;
        UGUIListener.Get(SysBtn).onClick = SysBtnClickEvent;
        UGUIListener.Get(CloseBtn).onClick = CloseBtnClickEvent;
        UGUIListener.Get(Bg).onClick= CloseBtnClickEvent;
    }

    void Start()
    {
        InitNoticePanel();
    }

    void OnDestroy()
    {
        // Clears the handlers set in Awake so the listeners no longer call back into this
        // destroyed component.
        UGUIListener.Get(SysBtn).onClick = null;
        UGUIListener.Get(CloseBtn).onClick = null;
        UGUIListener.Get(Bg).onClick = null;
    }

    void SysBtnClickEvent(GameObject obj)
    {
        if(ContentObj.activeSelf)
        {
            ContentObj.SetActive(false);
        }
        else
        {
            ContentObj.SetActive(true);
            // Stored text marks line breaks with <br> tags, which become newlines here; the text
            // block is reset to its offset of (5, 0).
            ContentText.text = Wars_Values.content == null ? null : Wars_Values.content.Replace("<br>", "\n");
            TextParent_Rect.anchoredPosition = new Vector2(5, 0);
        }
    }

    void CloseBtnClickEvent(GameObject obj)
    {
        if(ContentObj.activeSelf)
        {
            ContentObj.SetActive(false);
        }
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            ContentObj.SetActive(true);
            SysBtn.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            ContentObj.SetActive(false);
            SysBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化公告面板
    /// </summary>
    public void InitNoticePanel()
    {
        // Text of exactly one character is treated like empty text and hides the whole panel.
        if (!string.IsNullOrEmpty(Wars_Values.content) && Wars_Values.content.Length != 1)
        {
            if (Wars_Values.isFirsted)
            {
                SetVisible(true);
                ContentText.text = Wars_Values.content.Replace("<br>", "\n");
                TextParent_Rect.anchoredPosition = new Vector2(5, 0);
                Wars_Values.isFirsted = false;
            }
            else
            {
                SysBtn.SetActive(true);
                ContentObj.SetActive(false);
            }
         }
        else
        {
            SetVisible(false);
        }
    }

    IEnumerator SetNoticePanel()
    {
        string webNoticeFileUrl = webBaseUrl+GameSetting.ins.ChannelName+ "/Notice.txt";
        WWW w = new WWW(webNoticeFileUrl);
        yield return w;
        // A failed request only logs the error and leaves the panel as it was.
        if (w.isDone)
        {
            if (w.error != null)
            {
                Debug.LogError(w.error);
                yield break;
            }

            if (!string.IsNullOrEmpty(w.text))
            {
                SetVisible(true);
                ContentText.text = w.text;
                TextParent_Rect.anchoredPosition = new Vector2(5, 0);
            }
            else
            {
                Debug.LogError("错误:从Web获取到的Notice.txt文本内容为空,故不弹出公告面板");
                SetVisible(false);
            }
        }



    }

}
