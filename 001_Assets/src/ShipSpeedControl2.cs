/*
 * Turns ten on-screen buttons into speed and turn input for the player ship, but only when the
 * operate type is Button; the tutorial flag always forces that type. OnEnable tags each button
 * with its index through UIContext and wires it by column. Indices 0, 2, 3, 5, 6 and 8 step
 * turnAngle by half units when pressed, while 1, 4, 7 and 9 start a hold when the pointer enters
 * and end it when the pointer leaves. During a hold, Update repeats SetSpeed at most once per
 * interval. Each speed change is broadcast through EventClass.OnDragUIPosChange so the
 * SpeedControl slider follows.
 */
using UnityEngine;

/// <summary>
/// 游戏中右下角pc和html使用的按钮，模拟的是电脑端键盘的 w S A D 操作
/// 视图元素是X,C,Z,Space按钮
/// </summary>
public class ShipSpeedControl2 : MonoBehaviour
{
    //按钮数组(和x,c,z,空格键对应)，X前进一级,C后退一级,Z向左转向,(c)Space向右转
    public GameObject[] m_SpeedBtns;

    /// <summary>
    /// Fetched from UIManager on the first enter or exit and then reused. Entering a hold button
    /// makes its slider non-interactable, and leaving makes it interactable again.
    /// </summary>
    private SpeedControl m_SpeedControl; //这样写性能差,因为 m_SpeedControl 处理sldier变化比较多，这样是每次调用控制船speed的按钮都需要获取一次组件
    public bool m_IsInTutorial; //是否是教程中

    /// <summary>
    /// Set only in OnEnable. For any type other than Button, no handlers are attached and Update
    /// returns at once.
    /// </summary>
    private ShipOperateType m_CurOperateType; //当前操控的类型

    /// <summary>
    /// True only between an enter and an exit on a hold button; Update and CheckClick change speed
    /// only while it is set.
    /// </summary>
    private bool m_IsEnterBtn = false;   
    #region 布尔，用于主角的速度改变逻辑,应该尝试能不能被替代
    /// <summary>
    /// Cleared on the first Update that finds a player in Button mode, which starts the ship at
    /// full forward speed 1.0 and broadcasts it.
    /// </summary>
    private bool m_IsFirstRun = true;   //网游游戏内第一次用电脑端操控的标志
    private float lastInvokeTime = 0;
    #endregion

    #region 和速度 转向值 密切相关的参数
    private float m_TempSpeed;     //船的速度缓存
    private float m_TempAngle;      //船的转弯角度差缓存
    public float m_KeyAngleChange = 10.0f; //键盘时，一次转角事件船转向值的改变量
    public float m_KeySpeedChange = 0.8f; //键盘时，一次速度事件船速的改变量
    /// <summary>
    /// Added to or subtracted from objectSpeed on each hold step; at 0.02, going from 0 to full
    /// speed 1 takes 50 steps.
    /// </summary>
    public float m_OnceSpeedChange = 0.02f; 
    public float m_OnceAngleChange = 0.02f;

    /// <summary>
    /// Index of the button last pressed or entered, read back from UIContext, and -1 until the
    /// first one. During a hold, CheckClick reuses it to pick the speed direction.
    /// </summary>
    public int m_LastClickBtnIndex = -1;     //最近按了那一个按钮
    #endregion

    #region 频率控制
    /// <summary>
    /// Minimum seconds between repeated hold steps. With 0.1 and a step of 0.02, a one-second hold
    /// adds roughly ten steps, about 0.2 of speed, after the immediate first step.
    /// </summary>
    public float interval = 0.1f;
    #endregion

    /// <summary>
    /// Runs on every enable. Because OnDisable removes the handlers, re-enabling adds them again
    /// without stacking a second onDown subscription.
    /// </summary>
    void OnEnable()
    {
        if (m_IsInTutorial == true)
        {
            m_CurOperateType = ShipOperateType.Button;
        }
        else
        {
            m_CurOperateType = CommonFunc.Instance.GetCurShipOperateType();
        }

        if (m_CurOperateType == ShipOperateType.Button)
        {
            AddDelegate();
        }
    }

    //添加按钮事件
    void AddDelegate()
    {
        //元素有10个,其中[0,8]是按钮，9是标签
        if (m_SpeedBtns.Length != 10)
        {
            // The column layout below assumes exactly ten entries; with any other count, no button
            // gets a handler.
            DebugHandler.LogError("错误:控制船速度的按钮数量不为10");
            return;
        }

        // Column rule: i % 3 of 0 or 2 selects 0, 2, 3, 5, 6 and 8 for one-shot presses. Indices
        // 1, 4 and 7, and also 9 because of the i != 9 test, fall to the hold handlers.
        for (int i = 0; i < m_SpeedBtns.Length; i++)
        {
            //[0,5]是按下后弹起事件，[6,8]是按住的事件
            if ((i % 3 == 0 || i % 3 == 2) && i != 9)
            {
                // Stores the index on the button so the shared handlers can read it back with
                // UIContext.Get<int>.
                UIContext.Attach(m_SpeedBtns[i], i);
                UGUIListener.Get(m_SpeedBtns[i]).onDown += OnClickBtn; //按键按下是生效事件
               
            }
            else
            {
                //中间的按键是顺时针，逆时针转向累加，需要用到按下长待赋值的
                UIContext.Attach(m_SpeedBtns[i], i);
                // Plain assignment, not +=, so this replaces any enter or exit handler already on
                // the listener.
                UGUIListener.Get(m_SpeedBtns[i]).onEnterData = OnEnterBtn;
                UGUIListener.Get(m_SpeedBtns[i]).onExitData = OnExitBtn;
            }
        }
    }

    //移除按钮事件
    void RemoveDelegate()
    {
        // Mirrors the column rule of AddDelegate, and it runs even when AddDelegate never did.
        for (int i = 0; i < m_SpeedBtns.Length; i++)
        {
            if ((i % 3 == 0 || i % 3 == 2) && i != 9 )
            {
                UGUIListener.Get(m_SpeedBtns[i]).onDown -= OnClickBtn;
            }
            else
            {
                //中间的按键是顺时针，逆时针转向累加，需要用到按下长待赋值的
                UGUIListener.Get(m_SpeedBtns[i]).onEnterData = null;
                UGUIListener.Get(m_SpeedBtns[i]).onExitData = null;
            }
        }
    }

    void OnDisable()
    {
        RemoveDelegate();
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    void Update()
    {
        if (m_CurOperateType != ShipOperateType.Button)
        {
            return;
        }
        if (NFLSceneManager._instance != null&& NFLSceneManager.player!=null)
        {
          
            if (m_CurOperateType == ShipOperateType.Button && m_IsFirstRun == true) //操作模式并且第一次运行
            {
                m_IsFirstRun = false;
                NFLSceneManager.player.objectSpeed = 1.0f; //一开始是全速的速度模式
                
                if (EventClass.OnDragUIPosChange != null)
                {
                    EventClass.OnDragUIPosChange.Invoke(NFLSceneManager.player.objectSpeed);
                }
            }
         
            // Auto navigation is stopped on every frame of a hold, not only on the first.
            if (m_IsEnterBtn == true) //按下持续按钮模式
            {
                if (UIManager.ins !=null&&UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel")!=null)
                {
                   
                    UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();  //当要改变船转向时，关闭自动导航
                }
                // A step runs only once more than interval seconds have passed since the last one;
                // OnEnterBtn has already run the first step and set lastInvokeTime.
                if ((Time.time-lastInvokeTime)>interval)
                {
                    CheckClick();

                    lastInvokeTime = Time.time;
                }
               
            } 
        }
    }

    #region 以下是按钮回调函数

    //按一下按钮的回调函数(不能"长按事件",仅做一次动作的事件，上左右型键)
    void OnClickBtn(GameObject obj)
    {

        if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
        {
            UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();  //当要改变船转向时，关闭自动导航
        }


        // Only indices 0, 2, 3, 5, 6 and 8 are wired to this handler, so the remainder by 3 picks
        // the turn direction.
        m_LastClickBtnIndex = UIContext.Get<int>(obj);
   
        // Remainder 0 steps turnAngle one half unit toward -1: above 0.5 goes to 0.5, (0, 0.5]
        // goes to 0, (-0.5, 0] goes to -0.5 and (-1, -0.5] goes to -1. At -1 nothing changes. For
        // example, 0.3 becomes 0, then -0.5, then -1 over three presses. The small offsets absorb
        // float error near the half steps.
        if (m_LastClickBtnIndex % 3 == 0 && m_LastClickBtnIndex != 9)
        {
            #region 转向事件，转弯值同键盘一样是一次性事件
            if (NFLSceneManager.player.turnAngle > 0.5001f)
            {
                NFLSceneManager.player.turnAngle = 0.5f;
            }
            else if (NFLSceneManager.player.turnAngle > 0.0001f && NFLSceneManager.player.turnAngle <= 0.5001f)
            {
                NFLSceneManager.player.turnAngle = 0f;
            }
            else if (NFLSceneManager.player.turnAngle > -0.4999f && NFLSceneManager.player.turnAngle <= 0.0001f)
            {
                NFLSceneManager.player.turnAngle = -0.5f;
            }
            else if (NFLSceneManager.player.turnAngle > -1f && NFLSceneManager.player.turnAngle <= -0.4999000000025262)
            {
                NFLSceneManager.player.turnAngle = -1f;
            }


            #endregion
        }
        else if (m_LastClickBtnIndex % 3 == 2)
        {
            #region 转向事件，转弯值同键盘一样是一次性事件
            if (NFLSceneManager.player.turnAngle < -0.5001f)
            {
                NFLSceneManager.player.turnAngle = -0.5f;
            }
            else if (NFLSceneManager.player.turnAngle >= -0.5001f && NFLSceneManager.player.turnAngle < -0.0001f)
            {
                NFLSceneManager.player.turnAngle = 0f;
            }
            else if (NFLSceneManager.player.turnAngle >= -0.0001f && NFLSceneManager.player.turnAngle < 0.4999f)
            {
                NFLSceneManager.player.turnAngle = 0.5f;
            }
           
                //可以转向最大值100%速率
            else if (NFLSceneManager.player.turnAngle >=0.4999f && NFLSceneManager.player.turnAngle < 0.9999f)
            {
                NFLSceneManager.player.turnAngle = 1f;

              

            }

            #endregion

        }
    }

    void OnEnterBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        if (data.pointerId < 0)    //不是鼠标按下，是触屏按下，忽略
        {
            return;
        }

        if (NFLSceneManager.player == null)
        {
            return;
        }

        // Fetched lazily; the slider stays locked while the pointer is on a hold button.
        if (m_SpeedControl == null)
        {
            m_SpeedControl = UIManager.ins.GetCompByName<SpeedControl>("SpeedControl");
            if (m_SpeedControl != null)
            {
                m_SpeedControl.m_SpeedSlider.interactable = false;
            }
        }
        else
        {
            m_SpeedControl.m_SpeedSlider.interactable = false;//避免拖到中间位置，布尔为假
        }

        // Only the first enter starts a hold, so a repeated enter during an active hold resets
        // neither the index nor the timer.
        if (m_IsEnterBtn == false)
        {
            m_IsEnterBtn = true;

            m_LastClickBtnIndex = UIContext.Get<int>(obj);

            // The first step is applied immediately, and setting lastInvokeTime makes Update wait
            // a full interval before the next one.
            SetSpeed(m_LastClickBtnIndex);  //马上执行一次

            lastInvokeTime = Time.time;



            if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
            {
                UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").StopAutoNavigation();  //当要改变船转向时，关闭自动导航
            }
              


        }
    }


    //按住按钮的速度模式(任意[0,8])
    void SetSpeed(int index)
    {

        // Indices 0 to 2 speed up; of 3 to 5 only 4 does, so 3 and 5 do nothing; 6 to 9 slow down.
        // With the wiring above, holding 1 or 4 accelerates and holding 7 or 9 decelerates.
        if (index < 3)
        {
     
            SetShipSpeed(1);
        }
        else if (index < 6)
        {
            if (index == 4)
            {
                SetShipSpeed(1);
            }
        }
        else if (index <= 9)
        {
       
            SetShipSpeed(-1);
        }
    }

    //改变船速度的具体操作(direction=1 加速,-1减速)
    void SetShipSpeed(int direction)  //这种间歇性的处理方法 OK
    {

        #region 速度事件控制
        // Example: speed 0.99 plus 0.02 gives 1.01, which is clamped to 1; slowing from 0 gives
        // -0.02. The range -1 to 1 is what SpeedControl maps onto its slider.
        m_TempSpeed = NFLSceneManager.player.objectSpeed;
        m_TempSpeed = m_TempSpeed + direction * m_OnceSpeedChange;
        m_TempSpeed = Mathf.Clamp(m_TempSpeed, -1f, 1f);
        NFLSceneManager.player.objectSpeed = m_TempSpeed;
        #endregion

        // SpeedControl subscribes to this and moves its slider, and its change handler writes the
        // same speed back to the player.
        if (EventClass.OnDragUIPosChange != null)
        {
            EventClass.OnDragUIPosChange.Invoke(NFLSceneManager.player.objectSpeed);
        }




    }

    /// <summary>
    /// 离开按钮时恢复滑动条并结束持续按住模式
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="data"></param>
    void OnExitBtn(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        if (data.pointerId < 0)    //不是鼠标按下，是触屏按下，忽略
        {
            return;
        }

        // The slider is re-enabled before the player check, so it is unlocked even when no player
        // exists.
        if (m_SpeedControl == null)
        {
            m_SpeedControl = UIManager.ins.GetCompByName<SpeedControl>("SpeedControl");
            if (m_SpeedControl != null)
            {
                m_SpeedControl.m_SpeedSlider.interactable = true;
            }
        }
        else
        {
            m_SpeedControl.m_SpeedSlider.interactable = true;  //激活滑动条
        }

        if (NFLSceneManager.player == null)
        {
            return;
        }

        // Clearing the flag is what ends the hold; Update stops calling CheckClick once it is
        // false.
        if (m_IsEnterBtn == true)
        {
            m_IsEnterBtn = false;
            CancelInvoke("CheckClick");


        }
    }
    #endregion

    #region 相关

    //按住按钮速度模式下持续检测点击回调
    void CheckClick()
    {
        if (NFLSceneManager.player == null)
        {
            return;
        }

        if (m_IsEnterBtn == true)
        {
            SetSpeed(m_LastClickBtnIndex);
        }
    }
    #endregion

}
