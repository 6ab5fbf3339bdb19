/*
 * Places one capture point marker on the minimap and keeps its look in step with that point's
 * state. InitMapCapturePoint must run first. It stores the camera and the point info, positions
 * the marker and its range ring by projecting world positions through the minimap camera, picks
 * the icon, and then calls SetFillRangeAndImageState with any progress cached in occupyPvpInfoDic.
 * SetFillRangeAndImageState can be called again later to refresh the fill and status images.
 * Clicking the marker hands the selection to the shared MinimapPanel, which remembers the last
 * clicked marker so that only one selection highlight stays lit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinmapCapturePointSelfCtrl : MonoBehaviour
{
    /// <summary>
    /// Ring whose RectTransform is resized to the point's radius in UI units. It is hidden when the
    /// combat data says ranges are not shown.
    /// </summary>
    public Transform RangeParent;
    /// <summary>
    /// Filled image whose fillAmount shows capture progress from 0 to 1, tinted with the point's
    /// team colour.
    /// </summary>
    public Image FillRange;
    /// <summary>
    /// StartPointer and EndPointer are only used by InitPointRange to turn the centre and the edge
    /// of the radius into local UI positions.
    /// </summary>
    public RectTransform StartPointer;
    public RectTransform EndPointer;
    public GameObject PointObj;
    public Image PointIcon;
    /// <summary>
    /// Icon sprites picked by point type in InitPoint. The list needs at least six entries because
    /// index 5 is used.
    /// </summary>
    public List<Sprite> IconList;

    /// <summary>
    /// Status0 is shown for an unowned point, Status1 for an owned one, and SpecStatus only for the
    /// hargor type. Each must have a child named Fill that receives the colour and the progress.
    /// </summary>
    public GameObject Status0;
    public GameObject Status1;
    public GameObject SpecStatus;

    /// <summary>
    /// Set by InitMapCapturePoint. InitPointRange projects every position through it.
    /// </summary>
    private Camera miniCamera;

    /// <summary>
    /// Holds the info passed to InitMapCapturePoint. The click handler and all refresh methods read
    /// the point from here.
    /// </summary>
    [HideInInspector]
    public WarsCapturePointInfo capturePointInfo;

    /// <summary>
    /// PromptTX and SelectedTX both start hidden in InitPoint. SelectedTX marks the marker that was
    /// clicked last.
    /// </summary>
    public GameObject PromptTX;
    public GameObject SelectedTX;
    /// <summary>
    /// Shows the first entry of the point's score array with a plus sign, but only when that array
    /// is not empty.
    /// </summary>
    public GameObject AddScoreText;

    private void Awake()
    {
        // The handler is registered in Awake, so clicks reach it as soon as the object exists.
        // OnDestroy clears the same handler.
        UGUIListener.Get(PointObj).onClick = OnCapturePointClickEvent;
    }

    void OnDestroy()
    {
        UGUIListener.Get(PointObj).onClick = null;
    }

    void OnCapturePointClickEvent(GameObject obj)
    {
        if (UIManager.ins == null)
        {
            return;
        }

        MinimapPanel minmapPanel = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
        if (minmapPanel != null)
        {
            // A point can be selected only when it is owned, belongs to the local team and has
            // Deployable equal to 1. Clicks on any other point do nothing.
            if (capturePointInfo.Status == (int)WarsCaptureOwnerCode.Own && capturePointInfo.capturePointCfg.TeamID == Wars_Values.CombatData.teamID && capturePointInfo.capturePointCfg.Deployable == 1)
            {
                minmapPanel.deployContentCtrl.ShowDeployBtn();
                // Resets the panel's isChoiceBtnClick flag whenever a new point is picked.
                if (minmapPanel.deployContentCtrl.isChoiceBtnClick)
                {
                    minmapPanel.deployContentCtrl.isChoiceBtnClick = false;
                }
                // The panel stores the chosen point ID, so later panel actions refer to this
                // point.
                minmapPanel.curChoicedPointID = capturePointInfo.capturePointCfg.PointID;

                // Turns off the previous marker's highlight before lighting this one, so the panel
                // keeps a single selected marker. Clicking the same marker again simply relights
                // it.
                if (minmapPanel.lastCapPointObjClicked != null)
                {
                    minmapPanel.lastCapPointObjClicked.SelectedTX.SetActive(false);
                }
                SelectedTX.SetActive(true);
                minmapPanel.lastCapPointObjClicked = this;
            }
        }

    }

    public void InitMapCapturePoint(ref WarsCapturePointInfo curCapturePointInfo, Camera minimapCamera)
    {
        AddScoreText.SetActive(false);
        miniCamera = minimapCamera;

        // The info must be stored before InitPointRange and InitPoint run, because both read it.
        capturePointInfo = curCapturePointInfo;

        InitPointRange();
        InitPoint();

        // With isText false the fill colour follows the configured team and not the current
        // status, so a point keeps its team colour while it fills.
        Color targetColor = GetTargetColor(capturePointInfo, false);

        MsgClass.Ans_CPInfoUpdate cpInfoUpdate = null;


        // Looks up live progress in the server cache, keyed by point ID, if any has arrived for
        // this point.
        if (Wars_Values.p_data.occupyPvpInfoDic.ContainsKey(capturePointInfo.capturePointCfg.PointID))
        {
            cpInfoUpdate = Wars_Values.p_data.occupyPvpInfoDic[capturePointInfo.capturePointCfg.PointID];
        }


        // Contested points show holdTime divided by CaptureTime, so 15 held out of 60 gives a fill
        // of 0.25. With no server data yet, the fill is 0 with status 0. Points that cannot be
        // contested are drawn full and owned.
        if (capturePointInfo.capturePointCfg.IsContend == 1)
        {
            if (cpInfoUpdate != null)
            {
                SetFillRangeAndImageState(targetColor, cpInfoUpdate.holdTime / capturePointInfo.capturePointCfg.CaptureTime, (int)cpInfoUpdate.status);
            }
            else
            {
                SetFillRangeAndImageState(targetColor, 0, 0);
            }
        }
        else
        {
            SetFillRangeAndImageState(targetColor, 1, (int)WarsCaptureOwnerCode.Own);
        }
    }

    /// <summary>
    /// Colours come from the Blue, Red and Grey fields of CapturePointStatePanel; if that panel or
    /// UIManager is missing, the result is black. With isText true the colour follows ownership
    /// status: blue when owned by the local team, red when owned by another team, grey when
    /// unowned, and black for any other status. With isText false it follows the configured team:
    /// blue for the local team, grey for team ID 2, and red for any other team.
    /// </summary>
    Color GetTargetColor(WarsCapturePointInfo curPointInfo, bool isText)
    {
        Color resultColor = Color.black;

        Color blueTransparent = Color.black;
        Color redTransparent = Color.black;
        Color greyTransparent = Color.black;

        Color blueColor = Color.black;
        Color redColor = Color.black;
        Color greyColor = Color.black;
        if (UIManager.ins != null)
        {
            if (UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel") != null)
            {
                blueTransparent = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Blue;
                redTransparent = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Red;
                greyTransparent = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Grey;

                blueColor = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Blue;
                redColor = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Red;
                greyColor = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Grey;
            }
        }

        if (isText)
        {
            if (curPointInfo.Status == (int)WarsCaptureOwnerCode.Own)
            {
                if (curPointInfo.capturePointCfg.TeamID == Wars_Values.CombatData.teamID) resultColor = blueColor;
                else resultColor = redColor;
            }
            else if (curPointInfo.Status == (int)WarsCaptureOwnerCode.None)
            {
                resultColor = greyColor;
            }
        }
        else
        {
            if (curPointInfo.capturePointCfg.TeamID == Wars_Values.CombatData.teamID)
            {
                resultColor = blueTransparent;
            }
            else if (curPointInfo.capturePointCfg.TeamID != 2)
            {
                resultColor = redTransparent;
            }
            else
            {
                resultColor = greyTransparent;
            }
        }

        return resultColor;
    }

    public void InitPointRange()
    {
        //-->当前点位置Ui
        Vector3 capturePointPos = miniCamera.WorldToScreenPoint(capturePointInfo.capturePointCfg.Position);
        // Z is zeroed so the marker sits flat on the canvas at the projected screen point.
        gameObject.transform.position = new Vector3(capturePointPos.x, capturePointPos.y, 0);


        // IsNeedDisploy controls range display. Values other than NoShow and Show leave the ring
        // untouched.
        if (Wars_Values.CombatData.IsNeedDisploy == (int)WarsPointShowCode.NoShow)
        {
            //NONE 不显示范围
            if (RangeParent.gameObject.activeSelf)
            {
                RangeParent.gameObject.SetActive(false);
            }
        }
        else if (Wars_Values.CombatData.IsNeedDisploy == (int)WarsPointShowCode.Show)
        {
            //-->当前点range
            if (!RangeParent.gameObject.activeSelf)
            {
                RangeParent.gameObject.SetActive(true);
            }


            // The radius is converted by projecting the centre and a point Radius units further
            // along world x, then measuring the gap between them in local UI space. For example,
            // if they land 20 units apart, the ring becomes 40 by 40.
            StartPointer.position = miniCamera.WorldToScreenPoint(capturePointInfo.capturePointCfg.Position);
            StartPointer.position = new Vector3(StartPointer.position.x, StartPointer.position.y, 0);
            Vector2 startPos = new Vector2(StartPointer.localPosition.x, StartPointer.localPosition.y);

            EndPointer.position = miniCamera.WorldToScreenPoint(new Vector3(capturePointInfo.capturePointCfg.Position.x + capturePointInfo.capturePointCfg.Radius, capturePointInfo.capturePointCfg.Position.y, capturePointInfo.capturePointCfg.Position.z));
            EndPointer.position = new Vector3(EndPointer.position.x, EndPointer.position.y, 0);
            Vector2 endPos = new Vector2(EndPointer.localPosition.x, EndPointer.localPosition.y);

            float tempDistance = Vector2.Distance(startPos, endPos);
            RangeParent.GetComponent<RectTransform>().sizeDelta = new Vector2(tempDistance * 2, tempDistance * 2);
        }
    }

    void InitPoint()
    {
        PromptTX.SetActive(false);
        SelectedTX.SetActive(false);

        // Types not listed in the switch keep whatever sprite the icon already had.
        switch (capturePointInfo.capturePointCfg.Type)
        {
            case (int)MapPointState.hargor: PointIcon.sprite = IconList[5]; break;
            case (int)MapPointState.over: PointIcon.sprite = IconList[0]; break;
            case (int)MapPointState.Bravo: PointIcon.sprite = IconList[1]; break;
            case (int)MapPointState.Charlie: PointIcon.sprite = IconList[2]; break;
            case (int)MapPointState.Delta: PointIcon.sprite = IconList[3]; break;
            case (int)MapPointState.Echo: PointIcon.sprite = IconList[4]; break;
        }
    }

    /// <summary>
    /// value is the fill fraction and status is the owner code. The hargor type always uses
    /// SpecStatus, whatever the status. Other types use Status1 for Own and Status0 for None, and
    /// any other status leaves both images as they were.
    /// </summary>
    public void SetFillRangeAndImageState(Color TargetColor, float value, int status)
    {
        // With NoShow the ring fill is left unchanged. Only Show updates its amount and colour.
        if (Wars_Values.CombatData.IsNeedDisploy == (int)WarsPointShowCode.NoShow)
        {
            //NONE 不显示范围
        }
        else if (Wars_Values.CombatData.IsNeedDisploy == (int)WarsPointShowCode.Show)
        {
            FillRange.fillAmount = value;
            FillRange.color = TargetColor;
        }

        if (capturePointInfo.capturePointCfg.Type == (int)MapPointState.hargor)
        {
            SpecStatus.SetActive(true);
            SpecStatus.transform.FindChild("Fill").GetComponent<Image>().color = TargetColor;
            SpecStatus.transform.FindChild("Fill").GetComponent<Image>().fillAmount = value;

            if (Status0.activeSelf)
            {
                Status0.SetActive(false);
            }
            if (Status1.activeSelf)
            {
                Status1.SetActive(false);
            }
        }
        else
        {
            if (SpecStatus.activeSelf)
            {
                SpecStatus.SetActive(false);
            }

            if (status == (int)WarsCaptureOwnerCode.Own)
            {
                Status0.SetActive(false);
                Status1.SetActive(true);
                Status1.transform.FindChild("Fill").GetComponent<Image>().color = TargetColor;
                Status1.transform.FindChild("Fill").GetComponent<Image>().fillAmount = value;
            }
            else if (status == (int)WarsCaptureOwnerCode.None)
            {
                Status0.SetActive(true);
                Status1.SetActive(false);
                // An unowned point also hides PromptTX.
                if (PromptTX.gameObject.activeSelf == true)
                {
                    PromptTX.SetActive(false);
                }
                Status0.transform.FindChild("Fill").GetComponent<Image>().color = TargetColor;
                Status0.transform.FindChild("Fill").GetComponent<Image>().fillAmount = value;
            }
        }

        // The score label is refreshed on every call, using the status-based text colour.
        if (capturePointInfo.capturePointCfg.scoreArr.Count != 0)
        {
            AddScoreText.SetActive(true);
            AddScoreText.GetComponent<Text>().text = "+" + capturePointInfo.capturePointCfg.scoreArr[0];
            AddScoreText.GetComponent<Text>().color = GetTargetColor(capturePointInfo, true);
        }
        
    }

    public void EnableUIEvent(bool isEnable)
    {
        // Turning raycastTarget off stops the marker from receiving clicks without hiding it.
        PointObj.GetComponent<Image>().raycastTarget = isEnable;
    }
}
