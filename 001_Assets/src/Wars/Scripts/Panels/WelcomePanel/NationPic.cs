/*
 * Holds one nation entry's name and level and writes them to its texts only when enabled; SetLevel
 * stores level + 1900, so level 3 shows as 1903, and disabling only lowers alpha to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class NationPic : MonoBehaviour
{
    public CanvasGroup CGroup;
    public Text NationName;
    public Text Level;

    private string _nationName;
    private int _level;


    public void SetNationName(string name)
    {
        _nationName = name;
    }

    public void SetLevel(int level)
    {
        _level = level + 1900;
    }

    public void SetEnable(bool isActive)
    {
        if (isActive)
        {
            NationName.text = _nationName;
            Level.text = _level.ToString();
            CGroup.alpha = 1.0f;
        }
        else
        {
            CGroup.alpha = 0.5f;
        }
    }
}
