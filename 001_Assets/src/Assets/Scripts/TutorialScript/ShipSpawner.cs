/*
 * Builds one tutorial warship from the ship table and hands it to the scene's tutorial players.
 * Start calls CreateWarship first, because it assigns the shipData that DeployElements reads.
 * DeployElements then resets armor and hit points and adds up displacement. For each valid gun
 * slot it calls CreateGunsSet, which registers the gun on the ship so the displacement loop can
 * read gunMounted for that slot. Start then sets the Rigidbody mass from the total, deactivates
 * the ship and passes its reference to every ShipPlayer, look or snap TranformPlayer and
 * ChangeCurrentPlayerShip. Update keeps aimingPivot on the hull while the ship is active and is
 * not NFLSceneManager.player.
 */
using UnityEngine;

public class ShipSpawner : MonoBehaviour

{
    public string playerName;
	public int ShipClass;
	public int team;
	
	public Wars_ShipLocalValue shipObj;
	
	public	ShipPlayer[] ships;

   	public  TranformPlayer[] lookObj;
   	public  TranformPlayer[] snapObj;
   	public	ChangeCurrentPlayerShip[] PlayerShip;

	void Start () {

        // The ship is created with playerID 0 and team and name taken from the inspector fields.
        shipObj= CreateWarship(ShipClass,team,playerName,0,0,string.Empty,0,0,0,0);
        DeployElements(shipObj);

		// This must come after DeployElements, because displacement is only summed there.
		shipObj.GetComponent<Rigidbody>().mass = shipObj.displacement;

		shipObj.GetComponent<Wars_ShipManager>().SetShipEnable(true,false);
		// The ship is set up fully and then left inactive; Update skips it until something
		// activates it.
		shipObj.gameObject.SetActive (false);

		for(int i = 0 ; i < ships.Length ; i++)
		{
			ships[i].SetShipComp(shipObj);
		}

		for(int i = 0 ; i < lookObj.Length ; i++)
		{
			lookObj[i].LookTarget = shipObj.transform;
		}

		for(int i = 0 ; i < snapObj.Length ; i++)
		{
			snapObj[i].SnapTransform = shipObj.transform;
		}

		for (int i = 0; i < PlayerShip.Length; i++)
		{
			PlayerShip[i].ship = shipObj;
		}
    }
	private Wars_ShipLocalValue CreateWarship(int ship,int team,string playerName,int camouflage,int seatID,string tagName,int onwerSeatID,int randamID,int status,int playerID)
	{		
		// An index past the end of the table falls back to entry 0. For example, with 5 entries
		// and ShipClass 7, ship 0 is built. Negative indices are not caught here.
		if(ship >= Wars_Values.CheckShipInfoLength())
		{
			ship = 0;
		}
		
		GameObject ohj;

		Wars_ObjectData shipValue = Wars_Values.ShipInfo(ship);
		ohj = Wars_Values.LoadObject(LoadAssetType.objects,shipValue.objectPath) as GameObject;
		
		Wars_ShipLocalValue localShipValue = ohj.GetComponent<Wars_ShipLocalValue>();
		// If the loaded object has no Wars_ShipLocalValue, one is added and wired to the object's
		// own ShipElements.
		if(localShipValue == null)
		{
			localShipValue = ohj.AddComponent<Wars_ShipLocalValue>();
			localShipValue.shipElements = ohj.GetComponent<ShipElements>();
		}
		
		localShipValue.shipData = shipValue;
		localShipValue.playerID = playerID;	//player id

		localShipValue.shipData = shipValue;

        ohj.name = playerName;

		Rigidbody ri = ohj.AddComponent<Rigidbody>();
		ri.constraints = RigidbodyConstraints.None;
		// Both drag values come from the first entry of the ship's data.
		ri.angularDrag=shipValue.shipData[0].turningDrag;
		ri.drag = shipValue.shipData[0].movingDrag;
		ohj.AddComponent<Wars_ShipManager>().InitializeShip(localShipValue,ri);
		localShipValue.ApplyLocalValue(shipValue,0,team,transform,true);
		
		ohj.layer = Wars_Values.tabLayer;
		
		// The click box is hidden only when both the player id and the object name match the local
		// player's data.
		if(localShipValue.playerID == Wars_Values.p_data.id && localShipValue.gameObject.name == Wars_Values.p_data.playerName)
		{
			localShipValue.shipElements.clickBox.enabled = false;
		}
		return localShipValue;

	}
	private void CreateGunsSet(int gun,int sets,GameObject ship)
	{
		GameObject ohj;
		Wars_GlobalGunData gunValue = Wars_Values.GunInfo(gun);

		ohj = Wars_Values.LoadObject(LoadAssetType.objects,Wars_Values.GunInfo(gun).objectPath) as GameObject;

		ohj.name = Wars_Values.GunInfo(gun).gunName;
		Wars_LocalGunData gunManger  = ohj.AddComponent<Wars_LocalGunData>();
		ohj.GetComponent<Wars_ApplyData>().ApplyGunData(gunManger.transform);
		gunManger.gameObject.AddComponent<Wars_NavalGun>();
		// The array has one slot per fire position. Slots stay null when the gun has no particle
		// effect.
		gunManger.data.gunFire = new ParticleSystem[gunManger.data.firePosition.Length];
		for(int i =0 ; i < gunManger.data.firePosition.Length; i++)
		{
			if(gunValue.ParticleUse != string.Empty)
			{
				gunManger.data.gunFire[i] = GameObject.Instantiate(Wars_Values.LoadObject(LoadAssetType.effects,gunValue.ParticleUse) as GameObject).GetComponent<ParticleSystem>();
				// Flashes are parented to the spawner's transform, not to the gun.
				gunManger.data.gunFire[i].transform.parent = transform;
				gunManger.data.gunFire[i].transform.localPosition = Vector3.zero;
				gunManger.data.gunFire[i].transform.localEulerAngles = Vector3.zero;
			}
		}
		gunManger.InitialLocalGun(gunValue,transform,sets,ship.GetComponent<Wars_ShipLocalValue>());
		
		Wars_LocalGunData localGunValue = gunManger;
		Wars_ShipLocalValue localShip = ship.GetComponent<Wars_ShipLocalValue>();

		if(gunManger.data.gunEar != null &&!localShip.shipData.gunSets[sets].hasEar)
		{
			Destroy(gunManger.data.gunEar.gameObject);
		}
		// Out-of-range set indices use slot 0, so position and rotation below also come from slot
		// 0.
		if(sets >= localShip.gunMounted.Length)
		{
			sets = 0;
		}
		localShip.ApplyGunToObject(localGunValue,sets);
		
		// Ammo is the default count times bind. For example, a default of 10 with bind 2 gives 20.
		localGunValue.bullets[0] = gunValue.defaultBulletCount[0] * gunValue.bind;
		localGunValue.bullets[1] = gunValue.defaultBulletCount[1] * gunValue.bind;
		
		gunManger.transform.parent = localShip.transform;
		gunManger.transform.localPosition = localShip.GunPos[sets];
		// Yaw is the slot's rotation plus the set's default angle. For example, 90 plus 15 gives
		// 105.
		gunManger.transform.localEulerAngles = new Vector3 (0,localShip.GunRot[sets] + localShip.shipData.gunSets[sets].defaultAngle , 0);
	}
     private void DeployElements(Wars_ShipLocalValue pObject) {
        int setSize = pObject.shipData.shipData[0].defaultGunMounted.Length;
        // hp is reset to max, and floatPower is rebuilt whenever it is not exactly 6 entries.
        pObject.hp = pObject.shipData.maxHp;
        if (pObject.floatPower == null || pObject.floatPower.Length != 6) {
            pObject.floatPower = new int[6];
        }

        pObject.beltArmor[0] = pObject.shipData.shipData[0].defaultArmorBelt[0];
        pObject.beltArmor[1] = pObject.shipData.shipData[0].defaultArmorBelt[1];
        pObject.beltArmor[2] = pObject.shipData.shipData[0].defaultArmorBelt[2];

        pObject.deckArmor[0] = pObject.shipData.shipData[0].defaultArmorDeck[0];
        pObject.deckArmor[1] = pObject.shipData.shipData[0].defaultArmorDeck[1];
        pObject.deckArmor[2] = pObject.shipData.shipData[0].defaultArmorDeck[2];

        // Displacement uses +=, so it builds on whatever value the object already holds. For
        // example, with minDisplace 1000, deck armor 10/10/10 and armorWeightDeck 2, the deck adds
        // 60.
        pObject.displacement += pObject.shipData.shipData[0].minDisplace;

        pObject.displacement += pObject.deckArmor[0] * pObject.shipData.shipData[0].armorWeightDeck;
        pObject.displacement += pObject.deckArmor[1] * pObject.shipData.shipData[0].armorWeightDeck;
        pObject.displacement += pObject.deckArmor[2] * pObject.shipData.shipData[0].armorWeightDeck;
        pObject.displacement += pObject.beltArmor[0] * pObject.shipData.shipData[0].armorWeightBelt;
        pObject.displacement += pObject.beltArmor[1] * pObject.shipData.shipData[0].armorWeightBelt;
        pObject.displacement += pObject.beltArmor[2] * pObject.shipData.shipData[0].armorWeightBelt;

        // Each belt and deck section starts at full integrity, 1.
        pObject.beltLeft[0] = pObject.beltLeft[1] = pObject.beltLeft[2] = 1f;

        pObject.beltRight[0] = pObject.beltRight[1] = pObject.beltRight[2] = 1f;

        pObject.deck[0] = pObject.deck[1] = pObject.deck[2] = 1f;

        for (int i = 0; i < setSize; i++) {
            int sIndex = -1;					
            // Only ids in [0, gun table length) get a gun. A slot holding -1 is left empty and
            // adds no weight.
            if (pObject.shipData.shipData[0].defaultGunMounted[i] >= 0 && pObject.shipData.shipData[0].defaultGunMounted[i] < Wars_Values.CheckGunInfoLength()) {
                CreateGunsSet(pObject.shipData.shipData[0].defaultGunMounted[i], i, pObject.gameObject);
                sIndex = i;
            }

            if (sIndex != -1) {
                // The added weight is the gun weight plus each ammo pool's binds times
                // weightPerBind. For example, weight 50, bullets 20, bind 2 and weightPerBind 3
                // give 50 + 30 for that pool.
                pObject.displacement += pObject.gunMounted[sIndex].gunData.weight + pObject.gunMounted[sIndex].bullets[0] / pObject.gunMounted[sIndex].gunData.bind * pObject.gunMounted[sIndex].gunData.weightPerBind + pObject.gunMounted[sIndex].bullets[1] / pObject.gunMounted[sIndex].gunData.bind * pObject.gunMounted[sIndex].gunData.weightPerBind;
                pObject.gunMounted[sIndex].GetComponent<Wars_NavalGun>().ApplyDataToGun(pObject, sIndex);

                pObject.gunMounted[sIndex].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
            }
        }
    }
    void Update()
    {
        if (shipObj!=null&& shipObj.gameObject.activeSelf&&NFLSceneManager.player != shipObj)
        {
            shipObj.aimingPivot = shipObj.transform.position;
        }
    }
}
