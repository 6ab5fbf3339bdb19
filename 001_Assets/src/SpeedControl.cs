/*
 * Links the player's speed to a slider on which 0.6 means stopped, lower values mean forward and
 * higher values mean reverse. Every slider change, dragged or set in code, runs
 * OnSliderValueChange, which converts the value to a speed from -1 to 1 and writes it to the
 * player. Speeds broadcast through EventClass.OnDragUIPosChange or requested through
 * SetTargetSpeed are first converted to slider positions. Update shows the true speed and sizes an
 * upper or lower bar from the engine power.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 玩家速度控制
/// </summary>
public class SpeedControl : MonoBehaviour
{
    public bool m_IsInTutorial; //是否在教程中
    public Slider m_SpeedSlider;
    public RectTransform m_DragUITrans; //拖动UI的trasnform
    public Text m_TrueSpeedText;        //当前速度

    public Text ShipName;               //船名
    #region 电能饼图(上和下的高度要一致)
    public RectTransform m_UpSpeedBarTrans;
    public RectTransform m_DownSpeedBarTrans;

    /// <summary>
    /// Full heights of the forward and reverse power bars; Update keeps only one of them non-zero
    /// at a time.
    /// </summary>
    const float m_UpMaxHeight = 190.5f;
    const float m_UpMinHeight = 0f;  //上高度0，银幕上对应
    const float m_DownMaxHeight = 134.2f;
    const float m_DownMinHeight = 0f;//上高度0，
    #endregion

    /// <summary>
    /// Slider value for zero speed. The forward range, 0 to 0.6, is wider than the reverse range,
    /// 0.6 to 1.
    /// </summary>
    private float m_ZeroSpeedValue = 0.6f;


    void Awake()
    {
        // Added before the slider is set below, so if that assignment changes the value, it also
        // passes through OnSliderValueChange and sets speed 0 when a player exists.
        m_SpeedSlider.onValueChanged.AddListener((value) =>
        {
            OnSliderValueChange();
        });

        EventClass.OnDragUIPosChange += OnDragUIPosChange;
        m_SpeedSlider.value = m_ZeroSpeedValue;
    }

    void OnDestroy()
    {
        m_SpeedSlider.onValueChanged.RemoveAllListeners();
        EventClass.OnDragUIPosChange -= OnDragUIPosChange;
    }


    //拖动的UI位置的响应函数(slider不自动变位置，只有这里触发事件才有自动变位置的把戏)
    void OnDragUIPosChange(float speedValue)
    {
        //船速这个方向，左边倒退，右边前进. SpeedSlider的方向是当航行速度分别是-1和(0.3)sliderValue为0和0.6时为前进和后退的最大值
        if (speedValue > 1E-5f)
        {
            // Speed 1 gives 0 and speed 0.5 gives 0.3; speeds within 1E-5 of zero snap to exactly
            // 0.6. Setting the value fires OnSliderValueChange, which converts it back to the same
            // speed.
            m_SpeedSlider.value = (1.0f - speedValue) * m_ZeroSpeedValue; //前进
        }
        else if (speedValue < -1E-05f)
        {
            // Speed -1 gives 1.0 and speed -0.5 gives 0.8.
            m_SpeedSlider.value = (m_ZeroSpeedValue + (-speedValue * (1.0f - m_ZeroSpeedValue))); //后退
        }
        else
        {
            m_SpeedSlider.value = m_ZeroSpeedValue;
        }
    }

    //无论是拖拽还是自动变化，都会引起这个函数的触发
    void OnSliderValueChange()
    {
        if (NFLSceneManager.player == null)
        {
            return;
        }
        float speedValue = 0;
        //SpeedSlider的方向是当航行速度分别是-1和(0.3)sliderValue为0和0.6时为前进和后退的最大值
        if (m_SpeedSlider.value <= m_ZeroSpeedValue)
        {
            // Inverse of the forward mapping: slider 0.3 gives 1 - 0.3 / 0.6 = 0.5, and slider 0
            // gives 1.
            speedValue = 1f - m_SpeedSlider.value / m_ZeroSpeedValue;//加速
        }
        else
        {
            // Slider 0.8 gives -(0.2 / 0.4) = -0.5, and slider 1 gives -1.
            speedValue = -(m_SpeedSlider.value - m_ZeroSpeedValue) / (1.0f - m_ZeroSpeedValue);//减速
        }

        // Defaults to Button in the tutorial; only the sector texture choice below depends on it.
        ShipOperateType curOperateType = ShipOperateType.Button;
        if (m_IsInTutorial == false)
        {
            curOperateType = CommonFunc.Instance.GetCurShipOperateType();
        }

        NFLSceneManager.player.objectSpeed = speedValue; //玩家的速度改变，无论什么操作下都影响这个

        if (ShipName != null)
        {
            ShipName.text = NFLSceneManager.observer.shipData.objectName;
        }

        //根据操控类型和望远镜是否拉近来设置扇形图片
        BattleSettingPanel battSetPanel = UIManager.ins.GetCompByName<BattleSettingPanel>("BattleSettingPanel");
        if (battSetPanel != null && BattleCamera._ins != null)
        {
            battSetPanel.SetSectorTexture(curOperateType, BattleCamera._ins.IsCamtoNear);
        }
    }

    //供战斗面板专家模式调用
    public void SetSpeedSliderValue()
    {
        m_SpeedSlider.value = m_ZeroSpeedValue;
    }

    //航速设置跳转
    public void SetTargetSpeed(float targetSpeed)
    {
        if (NFLSceneManager.player == null)
        {
            return;
        }
        // The requested speed goes through Wars_ShipManager first, and only the returned value is
        // used below.
        float tmpTargetdSpeed = NFLSceneManager.player.GetComponent<Wars_ShipManager>().SetShipSpeedUnderMaxSpeed(targetSpeed);

        // Same mapping as OnDragUIPosChange but with a 0.001 threshold. Values at or below it,
        // including tiny positive ones, take the reverse formula and land at about 0.6.
        if (tmpTargetdSpeed > 0.001f)
        {
            m_SpeedSlider.value = m_ZeroSpeedValue - tmpTargetdSpeed * m_ZeroSpeedValue; //前进
        }
        else
        {
            float absSpeed = Mathf.Abs(tmpTargetdSpeed);
            m_SpeedSlider.value = m_ZeroSpeedValue + (1.0f - m_ZeroSpeedValue) * absSpeed; //后退
        }

        //获取当前操控类型
        ShipOperateType curOperateType = ShipOperateType.Button;
        if (m_IsInTutorial == false)
        {
            curOperateType = CommonFunc.Instance.GetCurShipOperateType();
        }

        // In Button mode the speed is written directly. Otherwise it is sent through
        // EventClass.OnSliderValueChange unless DragUI.m_IsFromClickChange is set, and that flag
        // is cleared here in either case.
        if (curOperateType == ShipOperateType.Button)
        {
            NFLSceneManager.player.objectSpeed = tmpTargetdSpeed;
        }
        else
        {
            if (!DragUI.m_IsFromClickChange)   //都不应该仅用这种写死的方式
            {
                if (EventClass.OnSliderValueChange != null)
                {
                    EventClass.OnSliderValueChange(tmpTargetdSpeed);
                }
            }

            DragUI.m_IsFromClickChange = false;
        }

    }
    void Update()
    {
        if (NFLSceneManager.player != null)
        {
            // 当前速度
            m_TrueSpeedText.text = NFLSceneManager.player.trueSpeed.ToString("F1");

            float powerValue = NFLSceneManager.player.shipManager.GetEnginePower();

            // Power above 0.0001 fills the upper bar and anything else fills the lower one. For
            // example, 0.5 gives an upper height of 95.25, -0.5 gives a lower height of 67.1, and
            // values beyond ±1 are clamped to full height.
            if (powerValue > 0.0001f)
            {
                //电能向量 大于0 前进
                float powerSizeTemp = Mathf.Clamp(powerValue, 0f, 1.0f);
                float upMtath = powerSizeTemp * m_UpMaxHeight;
                m_UpSpeedBarTrans.sizeDelta = new Vector2(m_UpSpeedBarTrans.sizeDelta.x, upMtath);
                m_DownSpeedBarTrans.sizeDelta = new Vector2(m_DownSpeedBarTrans.sizeDelta.x, 0f);
            }
            else
            {
                //电能向量 小于0 倒退
                float powerSizeTemp = Mathf.Clamp(powerValue, -1.0f, 0f);
                float downTmp = Mathf.Abs(powerSizeTemp) * m_DownMaxHeight;
                m_DownSpeedBarTrans.sizeDelta = new Vector2(m_DownSpeedBarTrans.sizeDelta.x, downTmp);
                m_UpSpeedBarTrans.sizeDelta = new Vector2(m_UpSpeedBarTrans.sizeDelta.x, 0f);
            }
        }
    }
}
