/*
 * Holds the editor-set definition of one gun type: its identity, ballistics, reload, ammunition,
 * bind-based pricing and camouflage entries. OnValidate keeps the inspector values inside fixed
 * ranges and fixed array sizes, and fills in a bullet model id from the model name.
 * GetShootForceOfThisWeapon and GetRange use the same maxShootAngle and Physics.gravity in
 * opposite directions. One turns a range into a launch speed, and the other turns a launch speed
 * into a range.
 */
using UnityEngine;
using System;

public class Wars_GlobalGunData : MonoBehaviour {

    [Serializable]
    public class GunCamoData {
        public int CamoID = -1;
        public int SpecGunSet = -1;
        public string CamoPath = string.Empty;
        public GunCamoData() {
            CamoID = -1;
            SpecGunSet = -1;
            CamoPath = string.Empty;
        }
    }

    public string gunName;
    public string gunDesc;
    public int gunID;
    public int gunType;
    public int nation;
    public string objectPath;
    public string iconPath;
    public float rotateSpeed;
    public float shootForce;
    public float maxShootAngle;
    public float Range;
    public float TorpSpeed;
    public float bFlyTime;
    public float recoilForce;
    public int damage;
    public float debuffRate;
    public float gunInch;
    public float armorPiercing;
    public int space;
    public int Year;
    public int weight;
    public int cost;
    public int sell;
    public int magazine;
    public int barrelCount;
    public float minReload;
    public float maxReload;
    public Vector2 spread;
    public int bind;
    public int costPerBind;
    public int sellPerBind;
    public int weightPerBind;
    public int particleUse;
    public int soundUse;
    /// <summary>
    /// Starts empty, so a gun with no camouflage entries has a zero-length array rather than null.
    /// </summary>
    public GunCamoData[] GunCamo = new GunCamoData[0];
    public int[] defaultBulletType = new int[2];
    public int[] defaultBulletCount = new int[2];
    public bool[] bulletUsed = new bool[6];
    public int[] bulletDataID = new int[6];
    public string bulletModel = string.Empty;
    public int bulletModelID = -1;
    public string ParticleUse = string.Empty;
    public string SoundUse = string.Empty;
    public Wars_BulletData[] bulletData = new Wars_BulletData[2];
    public float camLookPointY = 1;
    private bool ExportText = false;

    void Start() {

    }

    /// <summary>
    /// Unity calls this in the editor when the component loads or a value changes in the inspector,
    /// so every clamp here rewrites the serialized data.
    /// </summary>
    void OnValidate() {
        // The id is filled in only while it is still -1, so an id set by hand is kept, and an
        // unrecognised name leaves it at -1.
        if (bulletModelID == -1) {
            if (bulletModel == "6inch_60m_Bullet")
                bulletModelID = 0;
            else if (bulletModel == "Torpedo")
                bulletModelID = 1;
            else if (bulletModel == "Torpedo93")
                bulletModelID = 2;
            else if (bulletModel == "DepthCharge")
                bulletModelID = 3;
            else if (bulletModel == "DepthChargeR")
                bulletModelID = 4;
            else if (bulletModel == "Hedgehog")
                bulletModelID = 5;
            else if (bulletModel == "Hedgehog_LongRange")
                bulletModelID = 1;
        }
        if (rotateSpeed < 0)
            rotateSpeed = 0;
        if (maxShootAngle < 0)
            maxShootAngle = 0;
        if (shootForce < 0)
            shootForce = 0;
        if (minReload <= 0)
            minReload = 0.1f;
        // Keeps the reload window ordered. For example, a min of 0 becomes 0.1, and a max of 0.05
        // then becomes 0.1 as well.
        if (maxReload < minReload)
            maxReload = minReload;
        if (bind < 1)
            bind = 1;
        if (defaultBulletType.Length > 2) {
            defaultBulletType = new int[2];
        }
        if (defaultBulletCount.Length > 2) {
            defaultBulletCount = new int[2];
        }
        if (defaultBulletType.Length < 2) {
            defaultBulletType = new int[2];
        }
        if (defaultBulletCount.Length < 2) {
            defaultBulletCount = new int[2];
        }
        if (bulletUsed.Length != 6) {
            bulletUsed = new bool[6];
        }
        if (bulletDataID.Length != 6) {
            bulletDataID = new int[6];
        }
        // Rebuilding the array also creates fresh Wars_BulletData objects, so the name check below
        // has entries to read.
        if (bulletData.Length != 2) {
            bulletData = new Wars_BulletData[2];
            bulletData[0] = new Wars_BulletData();
            bulletData[1] = new Wars_BulletData();
        }
        if (bulletData [0].name == string.Empty) {
			bulletData [0].name = "Bullet Type 1";
            bulletData [1].name = "Bullet Type 2";
		}
        if (defaultBulletType[0] < 0 || defaultBulletType[0] > 6)
            defaultBulletType[0] = 0;
        if (defaultBulletType[1] < 0 || defaultBulletType[1] > 6)
            defaultBulletType[1] = 0;
        if (defaultBulletCount[0] < 0)
            defaultBulletCount[0] = 0;
        if (defaultBulletCount[1] < 0)
            defaultBulletCount[1] = 0;
        if (costPerBind < 0)
            costPerBind = 0;
        if (weightPerBind < 0)
            weightPerBind = 0;
        if (sellPerBind < 0)
            sellPerBind = 0;
        if (sellPerBind > costPerBind)
            sellPerBind = costPerBind;
        if (nation < -1 || nation > 10)
            nation = 0;
        if (magazine < 0 || magazine > 999 * 2)
            magazine = 0;
        // The magazine must hold both default loads times bind. With bind 2 and counts of 300 and
        // 400, it is raised to at least 1400.
        if (magazine < defaultBulletCount[0] * bind + defaultBulletCount[1] * bind) {
            magazine = defaultBulletCount[0] * bind + defaultBulletCount[1] * bind;
        }
        // If those loads push it past 1998, the magazine falls back to 1900 and both default
        // counts are cleared. For example, counts of 600 and 500 with bind 2 give 2200, which
        // triggers this.
        if (magazine < 0 || magazine > 999 * 2) {
            magazine = 950 * 2;
            defaultBulletCount[0] = 0;
            defaultBulletCount[1] = 0;
        }
        if (sell < 0)
            sell = 0;
        if (sell > cost)
            sell = cost;
        if (damage < 0)
            damage = 0;
        if (gunInch < 0)
            gunInch = 0;
        if (armorPiercing < 0)
            armorPiercing = 0;
    }
    /// <summary>
    /// Gun types 1, 4 and 5 use a fixed force of 100. Other types get the launch speed
    /// sqrt(g*range/(2 sin a cos a)) for angle a; for example, a range of 1000 at 45 degrees with g
    /// of 9.81 gives about 99.0.
    /// </summary>
    public float GetShootForceOfThisWeapon(float range) {
        if (gunType == 1 || gunType == 4 || gunType == 5) {
            return 100;
        }else 
            return Mathf.Abs(-1f * Mathf.Sqrt(Mathf.Abs(Physics.gravity.y)) * Mathf.Sqrt(range) / (Mathf.Sqrt(2f) * Mathf.Sqrt(Mathf.Sin(maxShootAngle*Mathf.Deg2Rad)) * Mathf.Sqrt(Mathf.Cos(maxShootAngle*Mathf.Deg2Rad))));
    }

    /// <summary>
    /// The reverse of the shot-force formula. y is the vertical speed and z is a launch height of
    /// zero, so the flight time reduces to -2y/g, which is then multiplied by the horizontal speed.
    /// A force of 99.0 at 45 degrees gives about 1000.
    /// </summary>
    private float GetRange() {
        float y = Mathf.Sin(maxShootAngle * Mathf.Deg2Rad) * shootForce;
        float z = 0f;
        return -(Mathf.Sqrt(2f * Physics.gravity.y * z + y * y) + y) / Physics.gravity.y * shootForce * Mathf.Cos(maxShootAngle * Mathf.Deg2Rad);
    }
}
