/*
 * Fills one gun slot from a gun record: an icon, an empty-slot placeholder, a one-based slot
 * number, and a lock overlay when the slot's ship part is not installed on the selected ship.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipGunWeap : MonoBehaviour
{
    public RawImage ShipGunicon;
    public int CurGunType = 0;
    public int CurGunNum = -1;
    public int CurGunNumID = -1;

    public Text NullText, Num;


    /// <summary>
    /// Name of the texture last loaded. The icon is loaded again only when the gun's iconPath
    /// differs from it.
    /// </summary>
    public string TextureName;

    [HideInInspector]
    public Wars_GlobalGunData CurGunData { get; private set; }

    public RefitPanel.WeaponGunWithLock m_WeaponGunWithLock { get; private set; }
    public LookWeaponPanel.TypeSetsInfo m_typeSetInfo { get; private set; }
    private bool IsEmty = false;

    public Image Lock;
    public  bool IsLock = false;
    public void SetInfo(Wars_GlobalGunData _ShipGunweapinfo, int SetNum, int GunNumid, int GunType, LookWeaponPanel.TypeSetsInfo typeSetInfo, RefitPanel.WeaponGunWithLock LockInfo = null)
    {
        // The lock is reset on each call, since a reused slot may have been locked before.
        IsLock = false;
        if (Lock != null && Lock.gameObject.activeSelf)
        {
            Lock.gameObject.SetActive(false);
        }
        CurGunData = _ShipGunweapinfo;
        IsEmty = CurGunData == null;

        CurGunType = GunType;
        CurGunNum = SetNum;
        CurGunNumID = GunNumid;
        this.gameObject.SetActive(true);

        m_typeSetInfo = typeSetInfo;
        m_WeaponGunWithLock = LockInfo;
        // Only positive part positions can lock. The slot locks when that part is not installed on
        // the selected ship's class.
        if (Lock != null && m_WeaponGunWithLock!=null && m_WeaponGunWithLock.PartPosID>0)
        {
            int iModelID = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
            IsLock = Singleton<CommonFunc>.Instance.IsShipPartInstalled(iModelID, m_WeaponGunWithLock.PartPosID);
            IsLock = !IsLock;
            if (IsLock)
            {
                if (Lock != null && !Lock.gameObject.activeSelf)
                {
                    Lock.gameObject.SetActive(true);
                }
            }
           
        }

        if (!IsEmty)
        {
            if (!TextureName.Equals(this.CurGunData.iconPath))
            {
                this.ShipGunicon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Gun, this.CurGunData.iconPath) as Texture;
                if (this.ShipGunicon.texture != null)
                {
                    this.TextureName = this.ShipGunicon.texture.name;
                }
            }
            if (!this.ShipGunicon.gameObject.activeSelf)
            {
                this.ShipGunicon.gameObject.SetActive(true);
            }
        }
        else
        {
            if (this.ShipGunicon.gameObject.activeSelf)
            {
                this.ShipGunicon.gameObject.SetActive(false);
            }
            if (this.ShipGunicon.texture != null)
            {
                this.ShipGunicon.texture = null;
            }
            // Cleared so the next gun's icon is loaded again.
            this.TextureName = string.Empty;
        }
        // An empty slot shows a grey placeholder from the string table, using rich-text colour
        // tags.
        this.NullText.text = this.IsEmty ? "<color=#9397A4>" + Wars_Values.stringsDic[409] + "</color>" : string.Empty;
        // SetNum is zero-based, so 0 shows 1. A negative value shows nothing.
        this.Num.text = ((SetNum < 0) ? string.Empty : ("<color=#BCC0C4>" + (SetNum + 1) + "</color>"));

    }



}
