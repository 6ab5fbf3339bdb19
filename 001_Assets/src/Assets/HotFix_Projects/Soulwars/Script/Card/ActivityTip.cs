/*
 * Menu entry for one activity. SetActivityMenuTip fills its logo and name. A click highlights the
 * entry, records the activity ID in player data and registers this entry as the panel's current
 * tip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActivityTip : MonoBehaviour
{
	public Text text;
    public GameObject ImgChoiced;
    public RawImage Logo = null;

    public Activity activity = null;

    void Awake()
    {
        // Registered once for the object's lifetime and cleared in OnDestroy.
        UGUIListener.Get(this.gameObject).onClick = OnActivityTipClick;
    }


    void OnDestroy()
    {
        UGUIListener.Get(this.gameObject).onClick = null;
    }

    void OnActivityTipClick(GameObject ob)
    {
        if (!ImgChoiced.activeSelf)
        {
            ImgChoiced.SetActive(true);
        }

        // Needs SetActivityMenuTip to have run first, because activity is null until then.
        Wars_Values.p_data.curActivityChoiced_ActivityID = activity.ActivityID;

        ActivityPanel._ins.CurActivityTipClick = this.gameObject;

        SetStateChoiced(true);
    }

    public void SetActivityMenuTip(Activity curActivity)
    {
        activity = curActivity;
        Logo.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, activity.Logo) as Texture;
        text.text = activity.ActivityName;
    }

    /// <summary>
    /// Both branches pass the same alpha values in opposite order with the same 0.1 value, so
    /// selecting and deselecting run mirror-image tweens on the text and the logo.
    /// </summary>
    public void SetStateChoiced(bool isChocing)
    {
        if (isChocing)
        {
            UITween.ins.ChangeObjAlpha(text.gameObject, 0.5f, 1, 0.1f);
            UITween.ins.ChangeObjAlpha(Logo.gameObject, 0.5f, 1, 0.1f);
        }
        else
        {
            UITween.ins.ChangeObjAlpha(text.gameObject, 1f, 0.5f, 0.1f);
            UITween.ins.ChangeObjAlpha(Logo.gameObject, 1f, 0.5f, 0.1f);
        }
    }
}
