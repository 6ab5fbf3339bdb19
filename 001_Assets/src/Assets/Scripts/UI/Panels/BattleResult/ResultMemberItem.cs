/*
 * Fills one row of the battle result table for one player, on the left or right side as isShowLeft
 * picks. A null info only hides that side and returns. Otherwise the row shows the shortened
 * player and ship names, damage dealt and ships sunk versus times sunk. It also shows the score,
 * or "--" in mission mode, and an optional MVP badge. Rank uses icon sprites for the first three
 * rows and a number after that. Odd rows get a dark background, and the row is highlighted when it
 * belongs to the local player.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ResultMemberItem : MonoBehaviour
{
    public Image[] m_ShipTypesImageList;

    public GameObject m_LeftObj;
    public GameObject m_RightObj;

    public GameObject m_CurPlayerSelectBK;
    
    public Image m_LeftNumIcon;
    public Text m_LeftNum;
    public Text m_LeftPlayerName;
    public Text m_LeftShipTypeName;
    public Text m_LeftHurtValue;
    public Text m_LeftKill;
    public Text m_LeftScore;
    public Image m_LeftMvpImage;
    /// <summary>
    /// Source sprites for the MVP badge, chosen by mvpIndex.
    /// </summary>
    public Image[] m_MvpImages;
    public GameObject m_LeftBlackBK;

    public Image m_RightNumIcon;
    public Text m_RightNum;
    public Text m_RightPlayerName;
    public Text m_RightShipTypeNme;
    public Text m_RightHurtValue;
    public Text m_RightKill;
    public Text m_RightScore;
    public Image m_RightMvpImage;
    public GameObject m_RightBlackBK;

    /// <summary>
    /// Rank icons indexed by the zero-based row number, so at least three entries are needed.
    /// </summary>
    public Image[] m_NumIconList;

    /// <summary>
    /// num is the zero-based row rank; mvpIndex selects the badge sprite when isShowMvp is true.
    /// </summary>
    public void Show(bool isMission, BattleResultPanel.PlayerResultInfo info, bool isShowLeft , int num, bool isShowMvp = false, int mvpIndex = 0)
    {
        // With no data, only the requested side is hidden; the other side is left as it was.
        if (info == null)
        {
            if (isShowLeft)
            {
                m_LeftObj.SetActive(false);
            }
            else
            {
                m_RightObj.SetActive(false);
            }
            return;
        }

        string PlayerName = info.startInfo.playerName;
        int shipTypeIndex = (int)Wars_Values.ShipInfo(info.startInfo.shipInfo.shipClass).type;
        int HurtValue = info.overInfo.battleInfo.damageToken;
        int AttackShipNumber = info.overInfo.battleInfo.shipSunk;
        int IsBeAttackShipNumber = info.overInfo.battleInfo.beSunked;
        float Score = info.overInfo.battleInfo.battleGrade;

        // Both dark backgrounds follow row parity, so rows 1, 3, 5 are shaded, giving alternating
        // stripes.
        m_LeftBlackBK.SetActive((num % 2) == 1);
        m_RightBlackBK.SetActive((num % 2) == 1);

        // The highlight is only switched on here; this method never switches it off.
        if (info.startInfo.playerID == Wars_Values.p_data.id)
        {
            m_CurPlayerSelectBK.SetActive(true);
        }

        if (isShowLeft)
        {
            m_LeftObj.SetActive(true);

            m_LeftPlayerName.text = Singleton<CommonFunc>.Instance.GetShortName(PlayerName);
            m_LeftShipTypeName.text = Singleton<CommonFunc>.Instance.GetShortName(Wars_Values.ShipInfo(info.startInfo.shipInfo.shipClass).objectName);
            m_LeftHurtValue.text = HurtValue.ToString();
            // Shows kills against deaths, for example "3/1".
            m_LeftKill.text = AttackShipNumber.ToString() + "/" + IsBeAttackShipNumber.ToString();
            // In mission mode the score column shows "--" instead of the grade.
            if (isMission)
            {
                m_LeftScore.text = "--";
            }
            else
            {
                m_LeftScore.text = Score.ToString("F1");
            }

            if (isShowMvp)
            {
                m_LeftMvpImage.gameObject.SetActive(true);
                m_LeftMvpImage.sprite = m_MvpImages[mvpIndex].sprite;
            }
            else
            {
                m_LeftMvpImage.gameObject.SetActive(false);
            }

            // Rows 0 to 2 use icon sprites; from row 3 on the number is shown as text, so num 3
            // displays "4".
            if (num < 3)
            {
                m_LeftNum.gameObject.SetActive(false);
                m_LeftNumIcon.gameObject.SetActive(true);
                m_LeftNumIcon.sprite = m_NumIconList[num].sprite;
            }
            else
            {
                m_LeftNumIcon.gameObject.SetActive(false);//Image's image will be still exist, but won't render.doesn't make actual influence
                m_LeftNum.gameObject.SetActive(true);
                m_LeftNum.text = (num + 1).ToString();
            }
        }
        else
        {
            // Right side mirrors the left branch with the right side's widgets.
            m_RightObj.SetActive(true);

            m_RightPlayerName.text = Singleton<CommonFunc>.Instance.GetShortName(PlayerName);
            m_RightShipTypeNme.text = Singleton<CommonFunc>.Instance.GetShortName(Wars_Values.ShipInfo(info.startInfo.shipInfo.shipClass).objectName);
            m_RightHurtValue.text = HurtValue.ToString();
            m_RightKill.text = AttackShipNumber.ToString() + "/" + IsBeAttackShipNumber.ToString();

            if (isMission)
            {
                m_RightScore.text = "--";
            }
            else
            {
                m_RightScore.text = Score.ToString("F1");
            }

            if (isShowMvp)
            {
                m_RightMvpImage.gameObject.SetActive(true);
                m_RightMvpImage.sprite = m_MvpImages[mvpIndex].sprite;
            }
            else
            {
                m_RightMvpImage.gameObject.SetActive(false);
            }

            if (num < 3)
            {
                m_RightNum.gameObject.SetActive(false);
                m_RightNumIcon.gameObject.SetActive(true);
                m_RightNumIcon.sprite = m_NumIconList[num].sprite;
            }
            else
            {
                m_RightNumIcon.gameObject.SetActive(false);
                m_RightNum.gameObject.SetActive(true);
                m_RightNum.text = (num + 1).ToString();
            }
        }
    }
}
