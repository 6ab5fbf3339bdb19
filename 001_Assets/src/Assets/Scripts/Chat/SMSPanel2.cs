/*
 * Keeps a recycled set of battle chat bars. Each chat event looks at the newest entry of
 * ansChatsForBattle. Either a new SMS_Battle bar is cloned, or, once the list holds 9 chats, the
 * oldest bar is moved to the end and refilled. The queue holds the bars oldest first, matching
 * their order under SMSInfoPraentTrans.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SMSPanel2 : BaseUIClass
{
    //信息条目的父物体 
    public Transform SMSInfoPraentTrans;
    //信息条目 
    private GameObject SMSPrefab;

    /// <summary>
    /// 定义一个队列，用来存储 
    /// </summary>
    private Queue<GameObject> _SMSObjQueue = new Queue<GameObject>();

    /// <summary>
    /// Toggles only the bar container, not this object, so the chat subscription stays live while
    /// the bars are hidden.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        SMSInfoPraentTrans.gameObject.SetActive(isVisible);
    }
    private void Start()
    {
        SetVisible(true);
    }
	private void Awake()
	{
        //只有战斗界面调用 
        Singleton<ServerEventMgr>.Instance.updateChatChannel += updateChatChannelEvent2;
	}
    void OnDestroy()
    {
        Singleton<ServerEventMgr>.Instance.updateChatChannel -= updateChatChannelEvent2;
        _SMSObjQueue.Clear();
    }

    private void updateChatChannelEvent2(MsgClass.Ans_Chat curChatInfo)
    {
        UpdateSMSPanel();
    }

    /// <summary>
    /// 更新附近滚动信息条 
    /// </summary>
    private void UpdateSMSPanel()
    {
        // Exactly 9 stored chats recycle the oldest bar, and 1 to 8 clone a new one. An empty list
        // drops the queued references. More than 9 does nothing.
        if (Wars_Values.p_data.ansChatsForBattle.Count == 9)
        {
            SetOneNewChat(Wars_Values.p_data.ansChatsForBattle[Wars_Values.p_data.ansChatsForBattle.Count - 1]);
        }
        else if (Wars_Values.p_data.ansChatsForBattle.Count < 9)
        {
            if (Wars_Values.p_data.ansChatsForBattle.Count < 1)
            {
                _SMSObjQueue.Clear();
                return;
            }
            CloneOneNewChat(Wars_Values.p_data.ansChatsForBattle[Wars_Values.p_data.ansChatsForBattle.Count - 1]);
        }   
    }

    private void CloneOneNewChat(MsgClass.Ans_Chat curNewChatInfo)
    {
        if (SMSPrefab == null)
        {
            // The prefab is loaded on first use and kept for later clones.
            SMSPrefab = Resources.Load("Prefabs/UI/SMS_Battle") as GameObject;
        }
        GameObject trans = GameObject.Instantiate(SMSPrefab) as GameObject;
        trans.transform.SetParent(SMSInfoPraentTrans); 
        // Rotation and scale are reset after parenting so the bar matches the container.
        trans.transform.localEulerAngles = Vector3.zero;
        trans.transform.localScale = Vector3.one; 
        trans.GetComponent<SMSForBattleCtrl>().SetSMSBar(curNewChatInfo);
        _SMSObjQueue.Enqueue(trans); 
    }

    private void SetOneNewChat(MsgClass.Ans_Chat curNewChatInfo)
    {
        GameObject trans = _SMSObjQueue.Dequeue();
        // A bar that its own timer switched off is reactivated before reuse.
        if (trans.activeSelf == false)
        {
            trans.SetActive(true);
        }
        // Moving the bar out of the container and back in makes it the last child, so the reused
        // bar appears as the newest entry in the layout.
        trans.transform.SetParent(SMSInfoPraentTrans.parent);  //鉴于关闭物体不会影响SetParent使得UI物体布局更新问题，故添加下面这段代码。
        trans.transform.SetParent(SMSInfoPraentTrans); 
        trans.transform.localEulerAngles = Vector3.zero;
        trans.transform.localScale = Vector3.one; 
        trans.GetComponent<SMSForBattleCtrl>().SetSMSBar(curNewChatInfo);
        _SMSObjQueue.Enqueue(trans); 
    }

}
