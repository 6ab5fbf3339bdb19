/*
 * Vertical ruler that the player drags to pick a camera distance shown in kilometres. On pointer
 * down it stores the pointer ID, that touch's Y and the marker's anchored Y. While the press
 * lasts, Update moves the marker by m_ChangeSpeed times the change in touch Y and clamps it
 * between m_PositionFirstInitY and (int)(DistanceRate - 1) steps of m_PerPos below it. It then
 * updates the label and BattleCamera. SetRulerValue does the reverse, placing the marker from a
 * fraction clamped to 0.02 to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RulerControl : MonoBehaviour
{
    public RectTransform m_PosRectTrans;

    private bool m_IsClickedRuler = false; //是否开始点击

    private float m_InitTouchY; //初始点击点Y

    private float m_PositionInitY; //初始postionY

    private float m_PositionFirstInitY;//第一次点击初始postionY

    /// <summary>
    /// Marker travel per kilometre step; a marker 104 units below the top reads 3.00 Km.
    /// </summary>
    private float m_PerPos = 52;//每公里的移动距离
    public Text m_CurValueText;

    public BattleCamera m_BattleCam;

    /// <summary>
    /// Gain from finger travel to marker travel; a 10 unit finger move shifts the marker 26.
    /// </summary>
    public float m_ChangeSpeed = 2.6f;

    public GameObject m_ClickRegionObj;
    // 触控指针序号 兼容PC Editor
    private int m_FingerId = -1;

    private void Awake()
    {
        UGUIListener.Get(m_ClickRegionObj).onDownData = OnDownRuler2;
        UGUIListener.Get(m_ClickRegionObj).onUpData = OnUpRuler2;
    }

    private void OnDestroy()
    {
        UGUIListener.Get(m_ClickRegionObj).onDownData = null;
        UGUIListener.Get(m_ClickRegionObj).onUpData = null;
    }

    void Update()
    {
        if (m_IsClickedRuler)
        {
            // Touch Y is read from Input each frame rather than from drag events.
            var curTouchY = GetTouchY(m_FingerId);
            DebugHandler.Log("m_FingerId:" + m_FingerId + ",curTouchY:" + curTouchY);

            float detal = curTouchY - m_InitTouchY;

            float postionY = m_PositionInitY + m_ChangeSpeed * detal;
            // The lowest allowed position is (int)(DistanceRate - 1) steps below the top, so any
            // fractional part of the rate is dropped.
            postionY = Mathf.Clamp(postionY, m_PositionFirstInitY - ((int)(Wars_Values.DistanceRate - 1)) * m_PerPos, m_PositionFirstInitY);
            m_PosRectTrans.anchoredPosition = new Vector3(m_PosRectTrans.anchoredPosition.x, postionY);

            // The label adds 1 so the top of the ruler reads 1.00 Km.
            m_CurValueText.text = ((m_PositionFirstInitY - postionY) / m_PerPos + 1).ToString("F2") + " Km";
            // The offset is scaled by DistanceRate / m_PerPos and 0.02 is added, so the top passes
            // 0.02, the same floor SetRulerValue clamps to.
            m_BattleCam.DistanceToCameraAngle(((m_PositionFirstInitY - postionY)) / (m_PerPos * (1.0f / Wars_Values.DistanceRate)) + 0.02f);
        }
    }

    private void OnDownRuler2(GameObject obj, PointerEventData data)
    {
        m_IsClickedRuler = true;
        m_FingerId = data.pointerId;
        m_InitTouchY = GetTouchY(m_FingerId);
        // Start values for Update, which works from the change since the press rather than from
        // absolute positions.
        m_PositionInitY = m_PosRectTrans.anchoredPosition.y;
    }

    private float GetTouchY(int fingerId)
    {
        // Scans the active touches for the tracked finger; with no touch matching, it logs an
        // error and returns 0.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.touches[i].fingerId == m_FingerId)
            {
                return Input.GetTouch(i).position.y;
            }
        }

        DebugHandler.LogError("错误:未找到当前手指触控信息");
        return 0;
    }

    private void OnUpRuler2(GameObject obj, PointerEventData data)
    {
        // Releases of other pointers are ignored so a second finger cannot end the drag.
        if (data.pointerId == m_FingerId)
        {
            m_IsClickedRuler = false;
            m_FingerId = -1;
        }
    }

    public void SetRulerValue(float percent)
    {
        if (!this.gameObject.activeSelf)//防止界面未被打开前调用相应功能，出现未知值现象
        {
            return;
        }
        // Limits percent to 0.02 to 1 before placing the marker.
        if (percent < 0.02f)
        {
            percent = 0.02f;
        }
        else if (percent > 1f)
        {
            percent = 1;
        }
        // The distance is 50 * (50 / DistanceRate) * percent km, and the marker sits (km - 1)
        // steps below the top, the inverse of the label formula in Update.
        float postionY = m_PositionFirstInitY - m_PerPos * (50 * (50 / Wars_Values.DistanceRate) * percent - 1);
        m_PosRectTrans.anchoredPosition = new Vector3(m_PosRectTrans.anchoredPosition.x, postionY);

        m_CurValueText.text = (50 * (50 / Wars_Values.DistanceRate) * percent).ToString("F2") + " Km";
    }
}
