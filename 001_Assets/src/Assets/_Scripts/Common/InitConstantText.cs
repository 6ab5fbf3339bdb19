/*
 * At Start, fills the Text on the same GameObject with a string chosen in the inspector by
 * dictionary type and key, and turns literal \n sequences into line breaks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 专门用来给PrefabDatabase中以下快捷生成的固定UI初始化文本信息
/// </summary>
public class InitConstantText : MonoBehaviour
{
    public StringDicType m_Type;
    public int m_Index;

    void Start()
    { 
        // Replace handles table text that stores the two characters backslash and n instead of a
        // real newline.
        GetComponent<Text>().text = GetString(m_Type, m_Index).Replace("\\n","\n");
    }

    string GetString(StringDicType type, int index)
    {
        string str = string.Empty;
        switch (type)
        {
            case StringDicType.StringsDic:
                Wars_Values.stringsDic.TryGetValue(index, out str);
                break;
            case StringDicType.TypesShipNameDic:
                Wars_Values.typesShipNameDic.TryGetValue(index, out str);
                break;
            case StringDicType.TypesShipDescDic:
                Wars_Values.typesShipDescDic.TryGetValue(index, out str);
                break;
            case StringDicType.HarbourNameDic:
                Wars_Values.harbourNameDic.TryGetValue(index, out str);
                break;
            case StringDicType.NpcNameDic:
                Wars_Values.npcNameDic.TryGetValue(index, out str);
                break;
            case StringDicType.ShipNameDic:
                Wars_Values.shipNameDic.TryGetValue(index, out str);
                break;
            default:
                Debug.LogError("Error:Not have this string type!");
                return string.Empty;
        }

        // A missing key leaves str null after TryGetValue, so this returns an empty string. For
        // example, index 9999 absent from shipNameDic shows blank text.
        if(str == null)
        {
            return string.Empty;
        }
        else
        {
            return str;
        }
    }

    public enum StringDicType
    {
        StringsDic,
        TypesShipNameDic,
        TypesShipDescDic,
        HarbourNameDic,
        NpcNameDic,
        ShipNameDic,
    }
}
