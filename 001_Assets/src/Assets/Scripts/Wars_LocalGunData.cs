/*
 * Binds one placed gun instance to its shared Wars_GlobalGunData and holds its scene parts: fire
 * points, barrels, recoilers, renderers and particle systems. InitialLocalGun stores the data and
 * the parent transform, starts an attached Wars_NavalGun if there is one, asks SourceManager2 to
 * preload the gun's 3D assets, and then sets init.
 */
using UnityEngine;
using System;

public class Wars_LocalGunData : MonoBehaviour {

    [Serializable]
    public class GunData {
        public Transform[] firePosition;
        public Transform[] gunBarrel;
        public Transform[] gunRecoiler;
        public Transform gunEar;
        public MeshRenderer[] LOD;
        public MeshRenderer[] bulletObject;
        [HideInInspector]
        public ParticleSystem[] gunFire;
        public MeshRenderer[] GunRenders;
    }
    [HideInInspector]
    public bool init = false;
    public Wars_GlobalGunData gunData;
    public float FireRange;
    public Wars_NavalGun gunObject;
    public	int[] bullets = new int[2];
    public int[] MaxBullets = new int[2];
    public float spreadRateH;
    public float spreadRateV;
    public int UsingAmmoSet;
    public bool actived = false;
    [HideInInspector]
    public Transform mother;
    public GunData data;
    public float TorpSpeed;
    public float TotateSpeed;

    public void InitialLocalGun (Wars_GlobalGunData gunData,Transform mother,int sets,Wars_ShipLocalValue ShipValue) {
        this.gunData = gunData;
        this.mother = mother;
        // Allows one shot per fire point for each reload interval during a bullet's flight, plus
        // one more round. For example, 2 fire points, a flight time of 10 and a maxReload of 3
        // give 2*ceil(10/2.5)+2 = 10, capped at the magazine plus the fire points.
        int MaxEquip = data.firePosition.Length*Mathf.CeilToInt(gunData.bFlyTime/Mathf.Abs(gunData.maxReload-0.5f))+data.firePosition.Length;
        if(MaxEquip > gunData.magazine)
            MaxEquip = gunData.magazine+data.firePosition.Length;
        if (GetComponent<Wars_NavalGun>() != null) {
            gunObject = GetComponent<Wars_NavalGun>();
            gunObject.InitializeGun();
        } 
        // Any exception from the preload is swallowed, so init is still set afterwards.
        try
        {
            if (Wars_Values.GunInfo(gunData.gunID) != null && SourceManager2.ins != null)
            {
                SourceManager2.ins.PreReload3DGunSourceObjs(gunData.gunID);
            }
        }
        catch
        {

        }
        init = true;
    }
}
