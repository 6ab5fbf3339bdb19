/*
 * Fills a detail view for an activity: loads its icon into ActIcon, clears both text fields and
 * keeps the passed activity in a field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityDetail : MonoBehaviour
{
    public RawImage ActIcon;
    public Text ActName;
    public Text AckDescr;
    private Activity activity;
    public void SetActivityDetailPanel(Activity curActivity)
    {
        this.activity = curActivity;
        ActIcon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, activity.ActivityIcon) as Texture;
        ActName.text = string.Empty;
        AckDescr.text = string.Empty;
    }
}
