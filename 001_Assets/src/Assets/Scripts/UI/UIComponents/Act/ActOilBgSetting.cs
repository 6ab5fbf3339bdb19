/*
 * Loads the activity's icon into Act_Bg and toggles the Oil_State object: type 0 hides it, type 1
 * shows it, and any other value leaves it as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActOilBgSetting : MonoBehaviour
{
    public RawImage Act_Bg;
    public RawImage Oil_State;

    public void SetOilActBg(ref Activity curActivity,int type)
    {
        Act_Bg.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, curActivity.ActivityIcon) as Texture;
        switch (type)
        {
            case 0:
                Oil_State.gameObject.SetActive(false);
                break;
            case 1:
                Oil_State.gameObject.SetActive(true);
                break;
        }
    }
}
