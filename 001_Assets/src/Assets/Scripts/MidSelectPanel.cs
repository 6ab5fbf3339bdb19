/*
 * Runs a settings panel with two separate columns of toggles, where the toggle at position 0 of
 * each column stands apart from the others in that column. Awake routes every toggle's click to
 * OnToggle and fills the titles and button labels from Wars_Values.stringsDic. OnToggle finds the
 * clicked column and position, switches position 0 on when the column would otherwise have no
 * options on and off when another option is picked, and reports the result through MesgerEvent. A
 * click that gets past the early returns ends with one ClickSelectPanelLeft or
 * ClickSelectPanelRight message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MidSelectPanel : MonoBehaviour {
    public Text LeftTittle;
    public Text RightTittle;
    /// <summary>
    /// BtnLabel needs at least six elements because Awake writes slots 0 to 5, and slots 0 and 3
    /// get the same string key.
    /// </summary>
    public Text[] BtnLabel;



    /// <summary>
    /// Order matters in both lists: position 0 is the catch-all toggle and positions 1 and up are
    /// single options, and every event reports position plus one.
    /// </summary>
    public List<Toggle> ListToggleLeft = new List<Toggle>();                //左侧游戏设置选项卡
    public List<Toggle> ListToggleRight = new List<Toggle>();               //右侧游戏设置选项卡

    /// <summary>
    /// Every toggle in both lists shares the one OnToggle handler, which works out the column on
    /// its own.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < ListToggleLeft.Count; i++)
        {
            UGUIListener.Get(ListToggleLeft[i].gameObject).onClick = OnToggle;
        }   
        for (int i = 0; i < ListToggleRight.Count; i++)
        {
            UGUIListener.Get(ListToggleRight[i].gameObject).onClick = OnToggle;
        }
        // The strings are wrapped in rich-text size and color tags, so these Text components need
        // Rich Text enabled or the tags show as plain text.
        LeftTittle.text = "<size=36>" + Wars_Values.stringsDic[15006] + "</size>";
        RightTittle.text = "<size=36>" + Wars_Values.stringsDic[15007] + "</size>";

        BtnLabel[0].text = "<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15002] + "</size></color>";
        BtnLabel[1].text = "<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15003] + "</size></color>";
        BtnLabel[2].text = "<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15004] + "</size></color>";
        BtnLabel[3].text = "<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15002] + "</size></color>";
        BtnLabel[4].text = "<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15000] + "</size></color>";
        BtnLabel[5].text = "<color=#c8d7de><size=32>" + Wars_Values.stringsDic[15005] + "</size></color>";
    }

    /// <summary>
    /// Init only shows the panel and leaves the toggle states as they were.
    /// </summary>
    public void Init()
    {
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Example: with left toggles [any, A, B] and only A on, clicking A while its isOn reads true
    /// flips A off, finds no other option on, turns any on, and sends ClearID(1, true) and then
    /// PanelLeft(1, true).
    /// </summary>
    void OnToggle(GameObject go)
    {
        Toggle tog = go.GetComponent<Toggle>();
        if (tog == null)
        {
            return;
        }

        // index stays -1 when the toggle is in neither list, and IsLeft stays false for the right
        // column.
        int index = -1;
        bool IsLeft = false;
        // 寻找点击的选项卡
        if (ListToggleLeft.Contains(tog))                                   //左侧选项卡
        {
            for (int i = 0; i < ListToggleLeft.Count; i++)
            {
                if (object.ReferenceEquals(ListToggleLeft[i], tog))
                {
                    index = i;
                    IsLeft = true;
                    break;
                }
            }
        }
        else if (ListToggleRight.Contains(tog))   //右侧选项卡
        {
            for (int i = 0; i < ListToggleRight.Count; i++)
            {
                if (object.ReferenceEquals(ListToggleRight[i], tog))
                {
                    index = i;
                    break;
                }
            }
        }
        if (index < 0)
            return;

        if (IsLeft)
        {
            // Clicking position 0 while it is already on returns with no event; otherwise all
            // other toggles are cleared, position 0 is set on, and only ClearID comes before the
            // final message.
            if (index == 0) //左侧不限点开
            {
                if (ListToggleLeft[index].isOn)
                    return;
                else
                {
                    // The loop stops at i > 0, so position 0 is never changed here.
                    for (int i = ListToggleLeft.Count-1; i >0; i--)
                    {
                        ListToggleLeft[i].isOn = false;   //不可以再开
                    }
                    ListToggleLeft[0].isOn = true;          //点开左侧不限
                    MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, index + 1, IsLeft);
                }
            }
            else
            {
                if (ListToggleLeft[index].isOn)//点击非不限并点开
                {
                    // IsOtherClose turns false as soon as any option other than the clicked one
                    // and position 0 is found on.
                    bool IsOtherClose = true;
                    for (int i = ListToggleLeft.Count - 1; i > 0; i--)
                    {
                        if (index == i)
                            continue;

                        if (ListToggleLeft[i].isOn)
                        {
                            IsOtherClose = false;
                            break;
                        }
                    }
                    ListToggleLeft[index].isOn = !ListToggleLeft[index].isOn;
                    // If the flip left the column with no options on, position 0 is turned on and
                    // index and tog are pointed at it, so the final message reports position 1 as
                    // on and not the cleared option.
                    if (IsOtherClose)//其他都是关闭的
                    {
                        ListToggleLeft[0].isOn = true;//左侧不限设置为开启
                        index = 0;
                        tog = ListToggleLeft[0];
                        MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, index + 1, IsLeft);
                    }
                }
                else//点击非不限并关闭
                {
                    // IsAll stays true only if every other option from position 1 up is already
                    // on, so turning this one on would select them all.
                    bool IsAll = true;
                    for (int i = ListToggleLeft.Count - 1; i > 0; i--)
                    {
                        if (index == i)
                            continue;

                        if (!ListToggleLeft[i].isOn)
                        {
                            IsAll = false;
                        }
                    }
                    // Picking the last unselected option sends the column back to position 0.
                    // Example: [any, A, B] with B on, clicking A clears A and B, sets any on, and
                    // reports position 1 as on.
                    if (IsAll)
                    {
                        ListToggleLeft[0].isOn = true;
                        index = 0;
                        for (int i = ListToggleLeft.Count-1; i >0; i--)
                        {
                            ListToggleLeft[i].isOn = false;
                        }
                        tog = ListToggleLeft[0];
                        MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, index + 1, IsLeft);
                    }
                    else
                    {
                        // Otherwise position 0 is switched off and the clicked option is flipped,
                        // and ClearID is sent with 1 whichever option was clicked.
                        ListToggleLeft[0].isOn = false;//左侧不限设置为关闭
                        tog.isOn = !tog.isOn;
                        MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, 1, IsLeft);
                    }
                }
            }

            // tog.isOn is read after all the changes above, so it gives the final state of
            // whichever toggle tog now points to.
            MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectPanelLeft, index + 1, tog.isOn);
        }
        else
        {
            // The right column follows the left column's rules on ListToggleRight, and since
            // IsLeft stays false, every ClearID sent from here carries false.
            if (index == 0) //不限点开
            {
                if (ListToggleRight[index].isOn)
                    return;
                else
                {

                    for (int i = ListToggleRight.Count-1; i > 0; i--)
                    {
                        ListToggleRight[i].isOn = false;   //不可以再开
                    }
                    ListToggleRight[0].isOn = true;          //点开右侧不限
                    MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, index + 1, IsLeft);
                }
            }
            else
            {
                if (ListToggleRight[index].isOn)//点击非不限并点开
                {
                    bool IsOtherClose = true;
                    for (int i = ListToggleRight.Count - 1; i > 0; i--)
                    {
                        if (index == i)
                            continue;

                        if (ListToggleRight[i].isOn)
                        {
                            IsOtherClose = false;
                            break;
                        }
                    }

                    ListToggleRight[index].isOn = !ListToggleRight[index].isOn;
                    if (IsOtherClose)//其他都是关闭的
                    {
                        ListToggleRight[0].isOn = true;//右侧不限设置为开启
                        index = 0;
                        tog = ListToggleRight[0];
                        MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, index + 1, IsLeft);
                    }
                }
                else//点击非不限并关闭
                {
                    bool IsAll = true;
                    for (int i = ListToggleRight.Count - 1; i > 0; i--)
                    {
                        if (index == i)
                            continue;

                        if (!ListToggleRight[i].isOn)
                        {
                            IsAll = false;
                        }
                    }
                    if (IsAll)
                    {
                        ListToggleRight[0].isOn = true;
                        index = 0;
                        for (int i = ListToggleRight.Count-1; i > 0; i--)
                        {
                            ListToggleRight[i].isOn = false;
                        }
                        tog = ListToggleRight[0];
                        MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, index + 1, IsLeft);
                    }
                    else
                    {
                        ListToggleRight[0].isOn = false;//右侧不限设置为关闭
                        tog.isOn = !tog.isOn;
                        MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectClearID, 1, IsLeft);
                    }
                }
            }

            MesgerEvent.SendMessageEvt<int, bool>(MesgerEvent.EventEnum.ClickSelectPanelRight, index + 1, tog.isOn);
        }
    }
}
