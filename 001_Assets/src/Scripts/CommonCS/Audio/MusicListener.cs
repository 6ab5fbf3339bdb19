/*
 * Picks a background music name for the current scene and reads the music switch stored in
 * PlayerPrefs under NFLMusic, turning switch states into a volume of 1 or 0. InitSetting runs
 * ChooseMusicToPlay first and then reads the stored switch, while the two change handlers apply
 * the same mapping to a state passed in.
 */
using UnityEngine;

public class MusicListener : MonoBehaviour {
    
    void Awake()
    {
        
    }

    void OnDestroy()
    {
        
    }
    
    void InitSetting()
    {
        Debug.Log("InitSetting================="+ChangeScenePanel.GetNowSceneName());
        ChooseMusicToPlay();
        int switchStatus=-1;
        // A first run stores 1, so music starts switched on, and saves it at once.
        if (!PlayerPrefs.HasKey("NFLMusic"))
        {
            PlayerPrefs.SetInt("NFLMusic", 1);
            PlayerPrefs.Save();
            switchStatus = 1;
        }
        else
            switchStatus=PlayerPrefs.GetInt("NFLMusic");
        // Only the value 1 means on; any other number gives 0.
        float volume = switchStatus == 1 ? 1 : 0;
    }

    void ChooseMusicToPlay()
    {
        string chooseMusicName=null;
        // Scenes not listed here leave the name null.
        switch (ChangeScenePanel.GetNowSceneName())
        {
            case "TitleWars":
                chooseMusicName = "login_interface";
                break;
            case "Tutorial":
                chooseMusicName = "SeaWave";
                break;
            case "Menu":
                // Random.Range with int bounds excludes the maximum, so it returns 0 or 1 and each
                // of the two tracks is equally likely.
                switch(Random.Range(0,2))
                {
                    case 0:
                        chooseMusicName = "MainBGM1";
                        break;
                    case 1:
                        chooseMusicName = "MainBGM2";
                        break;
                }
                break;
            case "BattleMap01":
                // battleType 1 selects the PVE tracks; every other value selects PVP.
                if (Wars_Values.CombatData.battleType == 1)
                {
                    switch (Random.Range(0, 2))
                    {
                        case 0:
                            chooseMusicName = "PVEBGM1";
                            break;
                        case 1:
                            chooseMusicName = "PVEBGM2";
                            break;
                    }
                }
                else
                {
                    switch (Random.Range(0, 2))
                    {
                        case 0:
                            chooseMusicName = "PVPBGM1";
                            break;
                        case 1:
                            chooseMusicName = "PVPBGM2";
                            break;
                    }
                }
                break;
        }
    }
    
    void OnMusicSwitchChange(int state)
    {
        // In Unity a destroyed component compares equal to null, so this returns early for
        // destroyed or inactive listeners.
        if (this == null || !gameObject.activeSelf)//防止有東西使用停止的Awake去修改了場景沒有使用到的東西
            return;
        float volume = state == 1 ? 1 : 0;
    }
    
    void _onAudioSwitchChange(int state)
    {
        // Same guard and mapping as OnMusicSwitchChange.
        if (this == null || !gameObject.activeSelf)//防止有東西使用停止的Awake去修改了場景沒有使用到的東西
            return;
        float volume = state == 1 ? 1 : 0f;
    }
}
