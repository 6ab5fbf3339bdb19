/*
 * One row in the unlocked-item list that LvLimitPanel clones and fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReleasedItem : MonoBehaviour
{
    public Text Content;

    public void SetContentText(string str)
    {
        Content.text = str;
    }
}
