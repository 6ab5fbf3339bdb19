/*
 * On start, applies the saved NFLMenuChat preference to the menu message ticker, and lights the
 * red prompt if any chat channel state is true.
 */
using UnityEngine;

/// <summary>
/// 初始化聊天信道 
/// </summary>
public class InitChat : MonoBehaviour
{
    //红点提示
    public GameObject prompt;
    private int param = -1;

	private void Awake()
	{
        
	}

	private void Start()
	{
        if (PlayerPrefs.HasKey("NFLMenuChat"))
        {
            param = PlayerPrefs.GetInt("NFLMenuChat");
            // Only 1 shows the ticker and only 0 hides it. A missing key or any other value leaves
            // it unchanged.
            if (param == 1)//显示界面
            {
                UIManager.ins.SetUIVisible<SMSPanel>("SMSPanelForMenu",true);
                
            }
            else if (param == 0)//不显示界面
            {
                UIManager.ins.SetUIVisible<SMSPanel>("SMSPanelForMenu",false);                
            }
        }
        ShowRedPrompt();
	}

    void ShowRedPrompt()
    {
        // Stops at the first true state. The prompt is only ever switched on here, never off.
        for (int i = 0; i < Wars_Values.p_data.chatChannelStates.Length; i++)
        {
            if (Wars_Values.p_data.chatChannelStates[i] == true)
            {
                if (prompt != null)
                {
                    prompt.SetActive(true);
                }
                return;
            }
        }
    }
	
	private void Update()
	{
		
	}
}
