/*
 * Holds one ship's stats, camera offsets and nested sub-structures as serialized fields on a
 * prefab. ApplyDataToShip copies a long argument list into these fields and into shipData[0], then
 * derives armor, weapon and empty weight and each one's percentage of the usable displacement,
 * looking gun weights up in the array passed in. OnValidate keeps shipData to one entry, clamps
 * its numbers and sizes defaultGunMounted to gunSets. WriteToFile appends this ship's rows to four
 * tab-separated config files, adding a header only to a file that did not exist.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;


/*Used to store all the data of the gameobjects*/
public class Wars_ObjectData : MonoBehaviour {
	/*Data For each different Objects
	 * Including their
	 *  - HP,
	 *  - Speed,
	 *  - Sight Range,
	 *  - Strength,
	 *  - ManeuvarValue,
	 *  - AccelerationValue,
	 *  - Prefab Address,
	 *  - Damage Resistance,
	 *  - Hit Percentage
	 * 
	 * This script is going to use 2 seperated kind of data :
	 *  - Global Data (Data in WarsData.cs, usually for the general stuff like the max hp, speed, etc. these information is made on a pivot table type of excel sheet.)
	 *  - Local Data  (Data set in prefabs, usually these data are the data that requires to be on their own, an example is the armor position data, each ship have a different configuration, it requires a data for each prefab set on its own. mainly weapon)
	 * Including
	 *  - Weapon Data
	 *  - Armor Position Data
	 * 
	 * 這是一個船的資料
	 * HP, 速度, 視距, 裝甲厚度, 轉彎值, 加速度, 預置體位置, 傷害抵抗, 命中率
	 * */
	public string objectName;
	public string ShipDics;
	public int objectNum;
	public string objectIcon;
	public string objectPath; //The path that the prefab shall be loaded //預置體讀取位置
	public int maxHp;
	public float AbsoluteSight = 6.5f; //絕對視距
	public float maxSpeed;
	public float minSpeed;
	public float expectSpeed;
	public float ActualSpeed;
	public float sightRange; 		//兩米是一公里
	public float Conceal;
	public float AerialSightRange; 	//搜索機隱蔽時的視距
	public float AbsoluteAerialSight; //搜索機不隱蔽時的視距
	public int score = 1;
	public int year;
	public int nationID;
	public int battleRating;
	public int respawnTime = 5;
	/// <summary>
	/// Set by casting the hull int in ApplyDataToShip, and written back as an int in the last
	/// WarsShipCfg.txt column.
	/// </summary>
	public HULLClASSIFICATION type = HULLClASSIFICATION.DD;
	/// <summary>
	/// ApplyDataToShip casts a plain int into this enum, so loaded values follow the declaration
	/// order, with Normal as 0 and ActGetted as 5.
	/// </summary>
	public enum CommonType {Normal, Novice, Premium, TempGoldOnly, NotReleased, ActGetted};
	public CommonType commonType;
	public int cost;
	public int sell;

	public int unlockCostGold;
	public int unlockCostSilver;

	/// <summary>
	/// Used as a one-entry array: ApplyDataToShip creates entry 0 when none exists, and OnValidate
	/// replaces a longer array with one new entry.
	/// </summary>
	public ShipValues[] shipData;
	/// <summary>
	/// WriteToFile writes one WarsSubmarineCfg.txt row per element, so this has to be an array,
	/// even an empty one, before exporting.
	/// </summary>
	public SubmarineValues[] subData;
	public PlaneValues[] planeData;
	/// <summary>
	/// Its length sets the length of shipData[0].defaultGunMounted in OnValidate, and WriteToFile
	/// writes one WarsGunSetCfg.txt row per element.
	/// </summary>
	public GunPos[] gunSets;
	//DashBoard
	//The Distance and Height Modifier for the 2 camera views
	public float cw_minDisZoom;
	public float cw_minDis;
	public float cw_maxDisZoom;
	public float cw_maxDis;
	public float cw_HeightZoom;
	public float cw_Height;
	public float cw_HeightAngleShift;
	public float cw_forwardShift;
	public float cw_leftShift;
	public float cb_minDis;
	public float cb_maxDis;
	public float cb_HeightShift;
	public float cb_forwardShift;
	public float cb_leftShift;
	public float cb_forwardMove;
	public float cb_UpMove;
	public Vector3 CamViewLocalPos = Vector3.zero;
	public float CamViewMinHeight = 20;
	public float CamViewMaxHeight = 60;
	private bool ExportText;
	/// <summary>
	/// Hidden from the inspector but still public, so other code can set it.
	/// </summary>
	[HideInInspector]
	public bool netPlayer = false;

	/*Range Finding Tool 距離測量工具*/
	public float zoom_MinRadius = 5.0f;
	public float zoom_MaxRadius = 10.0f;
	public float zoom_MinHeight = 5.0f;
	public float zoom_MaxHeight = 10.0f;
	public float L_offsetY = 1.5f;
	public float L_Radius = 20;
	public float L_MinDis = 15;
	public float L_MaxDis = 25;
	public float W_Long = 20;
	public float W_offsetY = 1.5f;

	public float m_ShipLength = 25.0f;	

	/*鏡頭距離 , 鏡頭高度*/
	public float m_CamLength = 8.0f;
	public float m_CamHeight = 0.5f;

	/*ApplyDataToShip in data loader will come here to set ship data
	 * Called by Wars_ReadData. This replace a set of bad code into a function call.
	 * Then the file uses data from the ReadData to set the values into this file.
	 * And it will be converted into .prefab file to replace the old ones.
	 * 
	 * 讀取數據後要把資料插入文件 , 由Wars_DataLoader 呼叫
	 * */
	public void ApplyDataToShip(
		int id, string ShipName, string ShipDics, int NationID, int hull, int commonType,
		int year, int battleRating, int score, int respawnTime, int maxHp, float sightRange,
		float conceal, float absoluteSight, float maxSpeed, float minSpeed, float ActualSpeed,
		float expectSpeed, float acce, float dece, float resis, float fullLoadSpeed, float fullLoadAcc,
		float fullLoadTurn, float movingDrag, float turningDrag, float dynamicEffect, float turnnigResist,
		float tiltPower, int MinDisplace, int MaxDisplace, int DefaultArmorDeck, int DefaultArmorBelt,
		int ArmorWeightDeck, int ArmorWeightBelt, int Displacement, int ExpectDisplacement,
		int unlockCostSilver, int unlockCostGold, int cost, int sell, int ArmorCostDeck, int ArmorCostBelt,
		int ArmorSellDeck, int ArmorSellBelt, float FloatPointFront, float FloatPointLeftX, float FloatPointLeftZ,
		int FloatPower, float OverFloatRate, float WaterDragX, float WaterDragY, float WaterDragZ,
		int[] DefaultGunMounted, string ObjectIcon, string ObjectPath, 
		float cw_minDis, float cw_maxDis, float cw_Height, float cc_HeightAngleShift, float cc_minDisZoom,
		float cc_maxDisZoom, float cc_HeightZoom, float cc_forwardShift, float cc_leftShift,
		float cb_minDis, float cb_maxDis, float cb_HeightShift, float cb_forwardShift, float cb_leftShift,
		float cb_forwardMove, float cb_UpMove,
		float zoom_MinRadius, float zoom_MaxRadius, float zoom_MinHeight, float zoom_MaxHeight, float L_offsetY, float L_Radius, float L_MinDis, float L_MaxDis, float W_Long, float W_offsetY,
		Wars_GlobalGunData[] gunData
	){
		// Creates the entry that every later shipData[0] write needs; an existing entry is reused,
		// so any of its fields not assigned below keep their prefab values.
		if (shipData == null || shipData.Length == 0) {
			shipData = new ShipValues[1];
			shipData[0] = new ShipValues ();
		}
		// Identity, speed and unlock values land on this component, while handling, armor, float
		// and drag values land in shipData[0].
		this.objectNum = id; this.objectName = ShipName; this.ShipDics = ShipDics; this.nationID = NationID; this.type = (HULLClASSIFICATION)hull;
		this.commonType = (CommonType)commonType; this.year = year; this.battleRating = battleRating; this.score = score; this.respawnTime = respawnTime;
		this.maxHp = maxHp; this.sightRange = sightRange; this.Conceal = conceal; this.AbsoluteSight = absoluteSight; this.maxSpeed = maxSpeed;
		this.minSpeed = minSpeed; this.ActualSpeed = ActualSpeed; this.expectSpeed = expectSpeed; shipData [0].acce = acce; shipData [0].dece = dece;
		shipData [0].resis = resis; shipData [0].fullLoadSpeed = fullLoadSpeed; shipData [0].fullLoadAcc = fullLoadAcc; shipData [0].fullLoadTurn = fullLoadTurn;
		shipData [0].movingDrag = movingDrag; shipData [0].turningDrag = turningDrag; shipData [0].dynamicEffect = dynamicEffect; shipData [0].turnnigResist = turnnigResist;
		shipData [0].tiltPower = tiltPower; shipData [0].minDisplace = MinDisplace; shipData [0].maxDisplace = MaxDisplace;
		// Deck and belt armor each get three slots that all hold the one default value, the length
		// OnValidate also enforces; a value of 10 gives {10,10,10}.
		shipData [0].defaultArmorDeck = new int[3] { 0, 0, 0};
		shipData [0].defaultArmorDeck [0] = DefaultArmorDeck;
		shipData [0].defaultArmorDeck [1] = DefaultArmorDeck;
		shipData [0].defaultArmorDeck [2] = DefaultArmorDeck;
		shipData [0].defaultArmorBelt = new int[3] { 0, 0, 0};
		shipData [0].defaultArmorBelt [0] = DefaultArmorBelt;
		shipData [0].defaultArmorBelt [1] = DefaultArmorBelt;
		shipData [0].defaultArmorBelt [2] = DefaultArmorBelt;
		shipData [0].armorWeightDeck = ArmorWeightDeck; shipData [0].armorWeightBelt = ArmorWeightBelt;shipData [0].ExpectDisplacement = ExpectDisplacement;
		this.unlockCostSilver = unlockCostSilver;
		this.unlockCostGold = unlockCostGold;
		// cost and sell go to this component's own fields, while shipData[0].cost and
		// shipData[0].sell, which OnValidate clamps, are left as they were.
		this.cost = cost; this.sell = sell; shipData[0].armorCostDeck = ArmorCostDeck; shipData[0].armorCostBelt = ArmorCostBelt;
		shipData [0].armorSellDeck = ArmorSellDeck; shipData [0].armorSellBelt = ArmorSellBelt; shipData [0].floatPointsFront = FloatPointFront;
		shipData [0].floatPointsLeftX = FloatPointLeftX; shipData [0].floatPointsLeftZ = FloatPointLeftZ; shipData [0].floatPower = FloatPower; 
		// WaterDragY feeds both waterDrag.y and heightDrag.
		shipData [0].overFloatRate = OverFloatRate; shipData [0].waterDrag.x = WaterDragX; shipData [0].waterDrag.y = WaterDragY; shipData [0].heightDrag = WaterDragY; shipData [0].waterDrag.z = WaterDragZ;
		// The gun id array is stored by reference, so later changes to the caller's array show up
		// here.
		shipData [0].defaultGunMounted = DefaultGunMounted; objectIcon = ObjectIcon; objectPath = ObjectPath;
		this.cw_minDis = cw_minDis; this.cw_maxDis = cw_maxDis; this.cw_Height = cw_Height;
		// Each cc_ argument is stored in the cw_ field with the same suffix, for example
		// cc_minDisZoom into cw_minDisZoom.
		this.cw_HeightAngleShift = cc_HeightAngleShift; this.cw_minDisZoom = cc_minDisZoom;
		this.cw_maxDisZoom = cc_maxDisZoom; this.cw_HeightZoom = cc_HeightZoom;
		this.cw_forwardShift = cc_forwardShift; this.cw_leftShift = cc_leftShift;
		this.cb_minDis = cb_minDis; this.cb_maxDis = cb_maxDis;
		this.cb_HeightShift = cb_HeightShift;this.cb_forwardShift = cb_forwardShift;
		this.cb_leftShift = cb_leftShift;this.cb_forwardMove = cb_forwardMove;this.cb_UpMove = cb_UpMove;
		this.zoom_MinRadius = zoom_MinRadius; this.zoom_MaxRadius = zoom_MaxRadius;
		this.zoom_MinHeight = zoom_MinHeight; this.zoom_MaxHeight = zoom_MaxHeight;
		this.L_offsetY = L_offsetY; this.L_Radius = L_Radius; this.L_MinDis = L_MinDis;
		this.L_MaxDis = L_MaxDis; this.W_Long = W_Long; this.W_offsetY = W_offsetY;

		//Calculating the weights
		shipData[0].ArmorWeight = (shipData[0].defaultArmorDeck[0] +
			shipData[0].defaultArmorDeck[1] +
			shipData[0].defaultArmorDeck[2]		) * shipData[0].armorWeightDeck +
			(shipData[0].defaultArmorBelt[0] +
				shipData[0].defaultArmorBelt[1] +
				shipData[0].defaultArmorBelt[2]) * shipData[0].armorWeightBelt;

		// ArmorWeight above is the three deck slots times armorWeightDeck plus the three belt
		// slots times armorWeightBelt: deck 10 at weight 2 and belt 20 at weight 3 give 60 + 180 =
		// 240. The rates divide by maxDisplace minus minDisplace, so 1000 and 200 give 240 / 800 *
		// 100 = 30. The division is done in float, so equal displacements give an infinite or NaN
		// rate rather than an exception.
		shipData[0].ArmorWeightRate = (float)shipData[0].ArmorWeight / (shipData[0].maxDisplace - shipData[0].minDisplace) * 100;

		// Reset first so the total reflects only the guns in this call.
		shipData [0].WeaponWeight = 0;
		for(int i = 0; i < shipData[0].defaultGunMounted.Length; i++){
			// -1 marks an empty slot, and an id at or past gunData.Length is skipped without any
			// log.
			if (shipData[0].defaultGunMounted[i] != -1 && shipData[0].defaultGunMounted[i]<gunData.Length){
				try{
					shipData[0].WeaponWeight += gunData[shipData[0].defaultGunMounted[i]].weight;
					// Each gun adds its weight plus its first two defaultBulletCount entries times
					// weightPerBind: weight 50, counts 10 and 20 and weightPerBind 2 add 50 + 30 *
					// 2 = 110.
					shipData[0].WeaponWeight += (gunData[shipData[0].defaultGunMounted[i]].defaultBulletCount[0] + gunData[shipData[0].defaultGunMounted[i]].defaultBulletCount[1]) * gunData[shipData[0].defaultGunMounted[i]].weightPerBind;
				}catch{
					// A failed lookup, such as a null gun entry or a bullet count array shorter
					// than two, logs the ship id, slot index and gun id. Whatever was added before
					// the throw stays, and the loop goes on.
					Debug.LogError("計算武器重量錯！誤船隻ID (" + id.ToString() + ") 的第" + i.ToString() + "個炮武器位置的武器不存在 , 武器ID : " + shipData[0].defaultGunMounted[i].ToString());
				}
			}
		}//計算武器重量

		shipData[0].WeaponWeightRate = (float)shipData[0].WeaponWeight / (shipData[0].maxDisplace - shipData[0].minDisplace) * 100;

		// Empty weight is the usable range left after weapons and armor: 800 - 110 - 240 = 450. It
		// turns negative when they exceed the range.
		shipData[0].EmptyWeight = shipData[0].maxDisplace - shipData[0].minDisplace - shipData[0].WeaponWeight - shipData[0].ArmorWeight;
		shipData[0].EmptyWeightRate = (float)shipData[0].EmptyWeight / (shipData[0].maxDisplace - shipData[0].minDisplace) * 100;

		// Armor plus weapon share: (240 + 110) / 800 * 100 = 43.75, which with an EmptyWeightRate
		// of 56.25 makes 100.
		shipData[0].WeightRate = (float)(shipData[0].ArmorWeight + shipData[0].WeaponWeight) / (shipData[0].maxDisplace - shipData[0].minDisplace) * 100;
		// Equal to minDisplace plus weapon and armor weight: 1000 - 450 = 550 = 200 + 110 + 240.
		shipData[0].defaultDisplace = shipData[0].maxDisplace - shipData[0].EmptyWeight;
	}

	/// <summary>
	/// Unity calls this in the editor when the script loads or an inspector value changes, so these
	/// rules reapply after each edit. shipData and gunSets need to exist for it to run.
	/// </summary>
	void OnValidate(){//Called when anything changed , redesigned for the Wars///////////////////

		//Fillin the max displacement with the ship
		if (shipData.Length > 0) {
			// Any second entry causes the whole array to be rebuilt as one fresh ShipValues, so
			// the values in the old first entry are lost too.
			if (shipData.Length > 1) {
				shipData = new ShipValues[1];
				shipData[0] = new ShipValues (objectName);
			}else{
				shipData[0].name = objectName;
			}

			// Negatives go to zero first, then minDisplace is pulled down to maxDisplace, so min
			// 500 with max 300 ends as 300 and 300.
			if (shipData[0].maxDisplace < 0) shipData[0].maxDisplace = 0;
			if (shipData[0].minDisplace < 0) shipData[0].minDisplace = 0;
			if (shipData[0].minDisplace > shipData[0].maxDisplace) shipData[0].minDisplace = shipData[0].maxDisplace;
			if (shipData[0].maxDisplace < shipData[0].minDisplace) shipData[0].maxDisplace = shipData[0].minDisplace;
			if (shipData[0].armorWeightDeck < 0) shipData[0].armorWeightDeck = 0;
			if (shipData[0].armorWeightBelt < 0) shipData[0].armorWeightBelt = 0;
			if (shipData[0].armorCostDeck < 0) shipData[0].armorCostDeck = 0;
			if (shipData[0].armorCostBelt < 0) shipData[0].armorCostBelt = 0;
			if (shipData[0].armorSellDeck < 0) shipData[0].armorSellDeck = 0;
			if (shipData[0].armorSellBelt < 0) shipData[0].armorSellBelt = 0;
			// Sell prices are capped at the matching cost after both have been raised to zero, so
			// an armor sell of 80 against a cost of 50 becomes 50.
			if (shipData[0].armorSellBelt > shipData[0].armorCostBelt) shipData[0].armorSellBelt = shipData[0].armorCostBelt;
			if (shipData[0].armorSellDeck > shipData[0].armorCostDeck) shipData[0].armorSellDeck = shipData[0].armorCostDeck;
			// The same zero floor and sell-below-cost cap, here for the ship price stored in
			// shipData[0].
			if (shipData[0].cost < 0) shipData[0].cost = 0;
			if (shipData[0].sell < 0) shipData[0].sell = 0;
			if (shipData[0].sell > shipData[0].cost) shipData[0].sell = shipData[0].cost;

			// A deck or belt array of any other length is replaced by three zeros, dropping its
			// old values.
			if (shipData[0].defaultArmorDeck.Length != 3) shipData[0].defaultArmorDeck = new int[3];
			if (shipData[0].defaultArmorBelt.Length != 3) shipData[0].defaultArmorBelt = new int[3];
			// Keeps one mounted-gun slot per gun set: existing ids are copied by index, added
			// slots get -1 for empty, and a shorter gunSets drops the tail. For example, [3,5]
			// with three gun sets becomes [3,5,-1].
			if (shipData[0].defaultGunMounted.Length != gunSets.Length) {//新增一個炮對槽就要修改陣列長度
				int[] orgData = shipData [0].defaultGunMounted;
				shipData[0].defaultGunMounted = new int[gunSets.Length];
				for (int i=0;i<gunSets.Length;++i){
					if (i<orgData.Length){
						shipData[0].defaultGunMounted[i] = orgData[i];
					}else{
						shipData[0].defaultGunMounted[i] = -1;
					}
				}
			}
		}

		//Fillin the max diveDepth of the ship
		if (shipData != null && shipData.Length > 1 && type == HULLClASSIFICATION.SS) {
			// A missing, empty or longer subData is replaced by one new entry named after the
			// object.
			if (subData == null || subData.Length == 0) {
				subData = new SubmarineValues[1];
				subData[0] = new SubmarineValues();
				subData[0].name = objectName;
			}
			if (subData.Length > 1) {
				subData = new SubmarineValues[1];
				subData[0] = new SubmarineValues();
				subData[0].name = objectName;
			}
		}
	}//this function is only used on the models.

	#region Write data into cfg file
	/// <summary>
	/// The four file names are relative, so they resolve against the process working directory.
	/// Every call appends again, so exporting one ship twice repeats its rows.
	/// </summary>
	public void WriteToFile(){//Called from AddOns and will write all data to resource folder.
		bool check = false;

		//写入游戏内的配置文件。
		check = !File.Exists("WarsCommonCfg.txt");
		// Existence is checked before File.Open in Append mode creates the file, which is what
		// limits the header to a new file.
		using (StreamWriter w = new StreamWriter(File.Open("WarsCommonCfg.txt", FileMode.Append))) {
			if (check){
				w.WriteLine("NationID\tClassType\tCamoGold\tCamoREXP\tMaxHp\tMaxSpeed\tMinSpeed\tUnLockNormal\tUnLockGold\tCostNormal\tSell\tBattleRating\tRequiredLevel\tScore\tRespawnTime\tRequiredUpgrades\tUpgradables\tCommonType\tunlockNormalRate");
			}
		}

		check = !File.Exists("WarsShipCfg.txt");
		using (StreamWriter w = new StreamWriter(File.Open("WarsShipCfg.txt", FileMode.Append))) {
			if (check){
				w.WriteLine("ClassType\tFullLoadSpeed\tMinDisplace\tMaxDisplace\tArmorWeightDeck\tArmorWeightBelt\tArmorCostDeck\tArmorCostBelt\tArmorSellDeck\tArmorSellBelt\tDefaultArmorDeck\tDefaultArmorBelt\tDefaultGunMounted\tHullClassIfication");
			}

			// Each int array is written as a bracketed comma list, or as the word null when empty:
			// {10,10,10} becomes [10,10,10].
			string armordeck;
			if (shipData [0].defaultArmorDeck.Length > 0) {
				armordeck = "[";
			} else {
				armordeck = "null";
			}
			for (int i = 0; i < shipData [0].defaultArmorDeck.Length; ++i) {
				armordeck += (shipData[0].defaultArmorDeck [i]).ToString();
				if (i == shipData [0].defaultArmorDeck.Length - 1) {
					armordeck += "]";
				} else {
					armordeck += ",";
				}
			}

			string armorbelt;
			if (shipData [0].defaultArmorBelt.Length > 0) {
				armorbelt = "[";
			} else {
				armorbelt = "null";
			}
			for (int i = 0; i < shipData [0].defaultArmorBelt.Length; ++i) {
				armorbelt += (shipData [0].defaultArmorBelt[i]).ToString();
				if (i == shipData [0].defaultArmorBelt.Length - 1) {
					armorbelt += "]";
				} else {
					armorbelt += ",";
				}
			}

			string gunmounted;
			if (shipData [0].defaultGunMounted.Length > 0) {
				gunmounted = "[";
			} else {
				gunmounted = "null";
			}
			for (int i = 0; i < shipData [0].defaultGunMounted.Length; ++i) {
				gunmounted += (shipData [0].defaultGunMounted[i]).ToString();
				if (i == shipData [0].defaultGunMounted.Length - 1) {
					gunmounted += "]";
				} else {
					gunmounted += ",";
				}
			}

			// Fourteen tab-separated columns matching the header, with objectNum under ClassType
			// first and the hull enum as an int last.
			w.WriteLine (
				objectNum.ToString() + "\t" +
				shipData [0].fullLoadSpeed.ToString() + "\t" +
				shipData [0].minDisplace.ToString() + "\t" +
				shipData [0].maxDisplace.ToString() + "\t" +
				shipData [0].armorWeightDeck.ToString() + "\t" +
				shipData [0].armorWeightBelt.ToString() + "\t" +
				shipData [0].armorCostDeck.ToString() + "\t" +
				shipData [0].armorCostBelt.ToString() + "\t" +
				shipData [0].armorSellDeck.ToString() + "\t" +
				shipData [0].armorSellBelt.ToString() + "\t" +
				armordeck + "\t" +
				armorbelt + "\t" +
				gunmounted + "\t" +
				((int)type).ToString()
			);
		}

		check = !File.Exists("WarsGunSetCfg.txt");
		using (StreamWriter w = new StreamWriter(File.Open("WarsGunSetCfg.txt", FileMode.Append))) {
			if (check){
				w.WriteLine("ClassType\tSetID\tMainGun\tMaxSpace\tMinSpace\tAvailableType");
			}
			// One row per gun set, with the loop index written as SetID.
			for (int i = 0; i < gunSets.Length; ++i) {

				string availabletype;
				if (gunSets [i].availableType.Length > 0) {
					availabletype = "[";
				} else {
					availabletype = "null";
				}
				for (int j = 0; j < gunSets[i].availableType.Length; ++j) {
					// Flags become 1 or 0, so {true,false} is written as [1,0].
					availabletype += (gunSets[i].availableType [j]? "1":"0");
					if (j == gunSets[i].availableType.Length - 1) {
						availabletype += "]";
					} else {
						availabletype += ",";
					}
				}

				w.WriteLine(
					objectNum.ToString() + "\t" +
					i.ToString() + "\t" +
					(gunSets[i].mainGun? "1" : "0") + "\t" +
					gunSets[i].maxSpace.ToString() + "\t" +
					gunSets[i].minSpace.ToString() + "\t" +
					availabletype
				);
			}
		}

		check = !File.Exists("WarsSubmarineCfg.txt");
		using (StreamWriter w = new StreamWriter(File.Open("WarsSubmarineCfg.txt", FileMode.Append))) {
			if (check){
				w.WriteLine("ClassType\tPeriscopeDepth\tUwMaxSpeed\tDiveDuration\tTorpDepth");
			}

			//uwCamHeight 在程式裏面設定
			for (int i = 0; i < subData.Length; ++i) {
				// Only periscope depth, underwater max speed, dive duration and torpedo depth are
				// exported; diveSpeed, initDepth, diveDepth and maxDepth stay out of the row.
				w.WriteLine(
					objectNum.ToString() + "\t" +
					subData[i].periscopeDepth.ToString() + "\t" +
					subData[i].uwMaxSpeed.ToString() + "\t" +
					subData[i].diveDuration.ToString() + "\t" +
					subData[i].torpDepth.ToString()
				);
			}

		}
		Debug.Log(gameObject.name + " export completed");
	}//This script is going to export the data on themselves into the cfg file.
	#endregion

	/*=============================
	 *//*Sub Sturctures 小組件*/ //==|
	/*=============================
	 *//*|=====//
	  ||  Data For each different 
	  ||= ShipType Used 船隻資訊
	  ||  Such as the position of the
	  ||  gun, armor value and values like
	  ||  the Displacement, they are for applying
	  ||  data
	  \===========//*/
	[Serializable]//This class is going to store all case relative data 
	public class ShipValues{
		/// <summary>
		/// Filled from objectName by OnValidate and by the one-argument constructor.
		/// </summary>
		[HideInInspector]
		public string name;

		public int ArmorStrength = 100;
		public int ArmorHP = 50;
		public float MaxAdoptAPInch = 50;
		public float OverPenetrateDecrement = 5;

		public float maxturnAngle; //每秒鐘轉動角度
		public float turnLag;		//每秒鐘角速度增量
		public float acce;
		public float dece;
		public float resis;
		public float movingDrag = 0.05f;
		public float turningDrag = 0.05f;
		public float heightDrag = 1.0f;
		public Vector3 waterDrag = new Vector3(1.0f, 0f, 1.0f); //动态阻力
		public float tiltPower = 1.0f;
		public float dynamicEffect = 1.0f;
		public float turnnigResist = 1.0f;

		public int cost;//人物数据单独摘需要购买的船只价格
		public int sell;//人物数据单独摘需要购买的船只卖价
		public int AerialAttackPower; 	//Deprecated 对地攻击时需要使用的攻击力在AircraftWeaponProperties中
		public int AerialAttackAccuracy;//Deprecated 对地攻击命中率在AircraftWeaponProperties中
		public float AerialAttackRange;	//Deprecated 对地攻击距离在AircraftWeaponProperties中

		public float fullLoadSpeed;
		public float fullLoadAcc; //舰船满载加速度
		public float fullLoadTurn;//该属性无效

		public int ShipLength;
		public int minDisplace;
		public int defaultDisplace;
		public int ExpectDisplacement; //计划排水量

		public int maxDisplace;
		public int armorWeightDeck;
		public int armorWeightBelt;

		public int armorCostDeck;
		public int armorCostBelt;

		public int armorSellDeck;
		public int armorSellBelt;

		/// <summary>
		/// WeaponWeight, ArmorWeight and EmptyWeight are derived and overwritten by
		/// ApplyDataToShip, so they are kept out of the inspector.
		/// </summary>
		[HideInInspector]
		public int WeaponWeight;
		[HideInInspector]
		public int ArmorWeight;
		[HideInInspector]
		public int EmptyWeight;

		/// <summary>
		/// Percentages of maxDisplace minus minDisplace, recomputed together by ApplyDataToShip.
		/// </summary>
		public float WeightRate;
		public float WeaponWeightRate;
		public float ArmorWeightRate;
		public float EmptyWeightRate;

		/// <summary>
		/// OnValidate keeps the deck and belt arrays at three slots and defaultGunMounted at one
		/// slot per gunSets entry, with -1 meaning no gun.
		/// </summary>
		public int[] defaultArmorDeck;
		public int[] defaultArmorBelt;
		public int[] defaultGunMounted;

		public Vector3[] floatPoints;
		public float floatPointsFront;
		public float floatPointsLeftX;
		public float floatPointsLeftZ;
		public int floatPower;
		public float overFloatRate;
		public float waterLine; //Deprecated 水面线在模型中设置FloatPointsFront小于0即可(方便进行场景设计与物理参数调整)
		public Vector3 flagPos;
		public Vector3 flagRot;
		public float MinCamDistance = 20;

		/// <summary>
		/// Used by ApplyDataToShip when it creates the first entry; field initializers such as
		/// ArmorStrength 100 still apply.
		/// </summary>
		public ShipValues(){
		}

		/// <summary>
		/// Used by OnValidate when it rebuilds the array. maxturnAngle and turnLag already default
		/// to zero, so only the name differs from the plain constructor.
		/// </summary>
		public ShipValues(string nameIn){
			name = nameIn;
			maxturnAngle=0;
			turnLag=0;
		}//Mainly for naming      
	}//Calculated everytime changed.
	 /*=============================
	  *//*|=====//
	  ||  潜艇数据
	  ||=  
	  \===========//*/
	[Serializable]
	public class SubmarineValues{
		[HideInInspector]
		public string name;
		public float diveSpeed;
		public float initDepth;
		public float diveDepth;
		public float periscopeDepth;
		public float maxDepth; //海試下潛最大深度 - 不可超過的深度
		public float uwMaxSpeed;
		public float diveDuration;
		public float torpDepth;
		public float uwCamHeight;   //根据潜艇类型计算得出,无需配置
	}//Used to store all data of submarines

	/*============================
	 *//*|=====//
	  ||  炮組數據  SET_1_FRONT  -中炮
	  ||= 
	  \===========//*/
	[Serializable]
	public class GunPos{ 
		[HideInInspector]
		public string name;
		/// <summary>
		/// WriteToFile writes the loop index as the set id, not this field.
		/// </summary>
		[HideInInspector]
		public int SetID;
		public int maxSpace;
		public int minSpace = 0;
		public float maxRotY;
		public float defaultAngle = 0.0f;
		public float igRot;
		public float igAngle = 0;
		public float camParentAngleY = 288.16f;
		public float camLocalPosY = 1.5f;
		public float camLocalPosZ = 5.0f;
		public bool mainGun;
		public bool hasEar = false;
		/// <summary>
		/// Exported as a 1/0 list in WarsGunSetCfg.txt.
		/// </summary>
		public bool[] availableType;
		public int[] AvailableWeapon;
		public int[] RequiredParts;
	}

	[Serializable]
	public class PlaneValues{
		[HideInInspector]
		public string name;
		public string DeckUIpath;
		public int MaxSquad;
		public int MaxPlaneSpace = 500;
		public int MaxPlaneSets;
		public int[] AvailablePlanes;
		public int[] AvailablePlanesDisplayCount;
		public int[] RecommandedPlaneCount;
		public int MaxPlaneCount;
		public RunwayData[] Runway;
		public ShipHangerData[] Hangers;

		//Loaded on data , 給資料之後對編號初始化用的
		public int[] DefaultPlaneSet;
		public int[] DefaultPlaneSetCount;
		public int[] DefaultPlaneWeapon;
		public int[] DefaultPlaneWeaponCount;
	}

	/*===============================
	 * 可容納飛機數
	 * 飛機準備時間 (濕膝斯時)
	 * 飛機發航時間 (濕膝斯時)
	 * 撤除水上飛機濕膝斯時*/
	[Serializable]
	public class ShipHangerData{
		public int MaxPlaneStoppingPos;
		public int MaxWidth; //最大可用寬度
		public bool FloatPlaneOnly;  //限定用於水上飛機搜索
		public int PerparationBaseTime;
		public int PerparationTime;
		public int TakeoffBaseTime;
		public int TakeoffTime;
	}

	[Serializable]
	public class RunwayData{
		public int[] CorrespondingHangerID;
		public int[] LandingUseHangerID;
		public int LandingBaseTime;
		public int LandingTime;
	}
}
