/*
 * Drives a world-space marker for a capture point. InitScenePointMarker places it at the point's x
 * and z at height 56, picks an icon from the point type and sets the starting status.
 * SetScenePointMarkerStatus colours it by owning team when active, or grey when inactive. Update
 * turns it toward the camera each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScenePointStateCtrl : MonoBehaviour
{
    public SpriteRenderer Bg;

    public SpriteRenderer PointIcon;//光圈

    public WarsCapturePointInfo capturePointInfo;

    public List<Sprite> IconList;

    public void InitScenePointMarker(ref WarsCapturePointInfo curCapturePointInfo)
    {
        capturePointInfo = curCapturePointInfo;

        transform.position = new Vector3(curCapturePointInfo.capturePointCfg.Position.x, 56f, curCapturePointInfo.capturePointCfg.Position.z);
        // Type 0 uses IconList[5] and types 1 to 5 use IconList[type - 1], so the list needs six
        // sprites. Any other type keeps the current sprite.
        switch (curCapturePointInfo.capturePointCfg.Type)
        {
            case 0:
                PointIcon.sprite = IconList[5];
                break;
            case 1:
                PointIcon.sprite = IconList[0];
                break;
            case 2:
                PointIcon.sprite = IconList[1];
                break;
            case 3:
                PointIcon.sprite = IconList[2];
                break;
            case 4:
                PointIcon.sprite = IconList[3];
                break;
            case 5:
                PointIcon.sprite = IconList[4];
                break;
        }

        MsgClass.Ans_CPInfoUpdate curPointState=null;
        //是否存在已经流转的数据
        if (Wars_Values.p_data.occupyPvpInfoDic.ContainsKey(capturePointInfo.capturePointCfg.PointID))
        {
            curPointState = Wars_Values.p_data.occupyPvpInfoDic[capturePointInfo.capturePointCfg.PointID];
        }

        // Contested points take their status from cached occupation data, or inactive (0) when
        // none exists. Points that are not contested are always shown as active.
        if (capturePointInfo.capturePointCfg.IsContend == 1)
        {
            if (curPointState != null)
            {
                SetScenePointMarkerStatus(capturePointInfo, curPointState.status);
            }
            else
            {
                SetScenePointMarkerStatus(capturePointInfo, 0);
            }
        }
        else
        {
            SetScenePointMarkerStatus(capturePointInfo, 1);
        }
    }

    /// <summary>
    /// 激活状态为1,未激活状态为0
    /// </summary>
    public void SetScenePointMarkerStatus(WarsCapturePointInfo curPointInfo, int status)
    {
        // All colours stay black when the CapturePointStatePanel is not available.
        Color blue = Color.black;
        Color red = Color.black;
        Color grey = Color.black;
        Color current = Color.black;

        if (UIManager.ins != null&&UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel")!=null)
        {
            blue = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Blue;
            red = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Red;
            grey = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Grey;
        }
        // Our team shows blue, a TeamID of -1 shows grey and any other team shows red.
        if (curPointInfo.capturePointCfg.TeamID == Wars_Values.CombatData.teamID)
            current = blue;
        else
        {
            if (curPointInfo.capturePointCfg.TeamID != -1)
                current = red;
            else
                current = grey;
        }
        // A status other than 0 or 1 leaves the current colours unchanged.
        if (status == 1)
        {
            Bg.color = current;
            PointIcon.color = current;
        }
        else if (status == 0)
        {
            Bg.color = grey;
            PointIcon.color = grey;
        }
    }

    void Update()
    {
        // With x and z zeroed, the look target is the camera's position at the marker's own
        // height, so the marker turns only about its vertical axis. It then keeps a fixed local z
        // angle of -45.
        Vector3 vec = Camera.main.transform.position - transform.position;
        vec.x = vec.z = 0.0f;
        transform.LookAt(Camera.main.transform.position - vec);
        transform.localEulerAngles =new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,-45);
    }


}
