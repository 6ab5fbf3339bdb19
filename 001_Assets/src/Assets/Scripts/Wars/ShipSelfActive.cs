/*
 * Sets up a ship once, in Awake, then removes itself. It ensures a Rigidbody with drag from the
 * first shipData entry, and finds or creates the object tagged "SceneStatus" for scene effects. It
 * applies local values, initializes the ship manager and configures every mounted gun. It then
 * sums displacement from guns, hull and armour, sets mass and armour values, and enables the ship.
 * Gun weights are added before hull and armour, and mass is assigned only after all of them.
 */
using UnityEngine;

public class ShipSelfActive : MonoBehaviour
{
    void Awake()
    {
        Wars_ShipLocalValue valueContral = GetComponent<Wars_ShipLocalValue>();
		Rigidbody rigidbody = GetComponent<Rigidbody>();
		if(rigidbody==null)
			rigidbody=gameObject.AddComponent<Rigidbody>();
		// None frees every position and rotation axis of the body.
		rigidbody.constraints = RigidbodyConstraints.None;
		//船刚加入场景时候减速度设大
		rigidbody.angularDrag = valueContral.shipData.shipData[0].turningDrag;
		rigidbody.drag = valueContral.shipData.shipData[0].movingDrag;

		Transform tSceneTrans=null;
		// Without a tagged object, one named "Scene" is created and tagged, so later ships find
		// and share it.
		if(GameObject.FindGameObjectWithTag("SceneStatus")==null)
		{
			tSceneTrans=new GameObject("Scene").transform;
			tSceneTrans.gameObject.tag="SceneStatus";
		}
		else
			tSceneTrans=GameObject.FindGameObjectWithTag("SceneStatus").transform;
       valueContral.ApplyLocalValue(valueContral.shipData, 0, 0, tSceneTrans, true);

        valueContral.shipManager.InitializeShip(valueContral, rigidbody);
		
        for (int i = 0; i < valueContral.gunMounted.Length; i++)
        {
            // Empty gun slots are skipped; index i also selects shipData.gunSets, so both arrays
            // must line up.
            if (valueContral.gunMounted[i] != null)
            {
                valueContral.gunMounted[i].gameObject.GetComponent<Wars_ApplyData>().ApplyGunData(valueContral.gunMounted[i].transform);
                // One particle slot per fire position, to be filled by InitialLocalGun.
                valueContral.gunMounted[i].data.gunFire = new ParticleSystem[valueContral.gunMounted[i].data.firePosition.Length];
                valueContral.gunMounted[i].InitialLocalGun(valueContral.gunMounted[i].gunData, tSceneTrans, i, valueContral);

                Wars_LocalGunData tData = valueContral.gunMounted[i];
                // The gun's ear object is destroyed when this ship's gun set says it has none.
                if (valueContral.gunMounted[i].data.gunEar != null && !valueContral.shipData.gunSets[i].hasEar)
                    Destroy(valueContral.gunMounted[i].data.gunEar.gameObject);

                valueContral.ApplyGunToObject(tData, i);
                // Starting ammo for each of the two types is the default count times bind, for
                // example 10 × 2 = 20.
                tData.bullets[0] = valueContral.gunMounted[i].gunData.defaultBulletCount[0] * valueContral.gunMounted[i].gunData.bind;
                tData.bullets[1] = valueContral.gunMounted[i].gunData.defaultBulletCount[1] * valueContral.gunMounted[i].gunData.bind;
                // Adds the gun's own weight plus, for each ammo type, bullets / bind ×
                // weightPerBind; with 20 bullets, bind 2 and weightPerBind 5 each type adds 50.
                valueContral.displacement += (valueContral.gunMounted[i].gunData.weight + (valueContral.gunMounted[i].bullets[0] / valueContral.gunMounted[i].gunData.bind) * valueContral.gunMounted[i].gunData.weightPerBind + (valueContral.gunMounted[i].bullets[1] / valueContral.gunMounted[i].gunData.bind) * valueContral.gunMounted[i].gunData.weightPerBind);
                valueContral.gunMounted[i].GetComponent<Wars_NavalGun>().ApplyDataToGun(valueContral, i);
                valueContral.gunMounted[i].GetComponent<Wars_NavalGun>().SetGunEnabled(true);
            }
        }

        valueContral.hp = valueContral.shipData.maxHp;
        // Three belt and three deck armour values are copied from the first shipData entry.
        valueContral.beltArmor[0] = valueContral.shipData.shipData[0].defaultArmorBelt[0];
        valueContral.beltArmor[1] = valueContral.shipData.shipData[0].defaultArmorBelt[1];
        valueContral.beltArmor[2] = valueContral.shipData.shipData[0].defaultArmorBelt[2];
        valueContral.deckArmor[0] = valueContral.shipData.shipData[0].defaultArmorDeck[0];
        valueContral.deckArmor[1] = valueContral.shipData.shipData[0].defaultArmorDeck[1];
        valueContral.deckArmor[2] = valueContral.shipData.shipData[0].defaultArmorDeck[2];
        // Hull minimum displacement plus each deck and belt value times its weight; for example
        // deck values 1, 2, 3 with armorWeightDeck 10 add 60.
        valueContral.displacement += valueContral.shipData.shipData[0].minDisplace;
        valueContral.displacement += (valueContral.deckArmor[0] * valueContral.shipData.shipData[0].armorWeightDeck);
        valueContral.displacement += (valueContral.deckArmor[1] * valueContral.shipData.shipData[0].armorWeightDeck);
        valueContral.displacement += (valueContral.deckArmor[2] * valueContral.shipData.shipData[0].armorWeightDeck);
        valueContral.displacement += (valueContral.beltArmor[0] * valueContral.shipData.shipData[0].armorWeightBelt);
        valueContral.displacement += (valueContral.beltArmor[1] * valueContral.shipData.shipData[0].armorWeightBelt);
        valueContral.displacement += (valueContral.beltArmor[2] * valueContral.shipData.shipData[0].armorWeightBelt);
        valueContral.beltLeft[0] = valueContral.beltLeft[1] = valueContral.beltLeft[2] = 1.0f;
        valueContral.beltRight[0] = valueContral.beltRight[1] = valueContral.beltRight[2] = 1.0f;
        valueContral.deck[0] = valueContral.deck[1] = valueContral.deck[2] = 1.0f;
        // Mass is the total displacement, so it must come after every addition above.
        GetComponent<Rigidbody>().mass = (float)valueContral.displacement;
        valueContral.hp = valueContral.shipData.maxHp;
        // Each zone value is its armour value times 60, for example 5 gives 300; left and right
        // belts share the same values.
        valueContral.deck[0] = valueContral.deckArmor[0] * 60;
        valueContral.deck[1] = valueContral.deckArmor[1] * 60;
        valueContral.deck[2] = valueContral.deckArmor[2] * 60;
        valueContral.beltLeft[0] = valueContral.beltArmor[0] * 60;
        valueContral.beltLeft[1] = valueContral.beltArmor[1] * 60;
        valueContral.beltLeft[2] = valueContral.beltArmor[2] * 60;
        valueContral.beltRight[0] = valueContral.beltArmor[0] * 60;
        valueContral.beltRight[1] = valueContral.beltArmor[1] * 60;
        valueContral.beltRight[2] = valueContral.beltArmor[2] * 60;
        GetComponent<Wars_ShipManager>().SetShipEnable(true, false);
        // Only this component is destroyed, so the setup runs once while the ship and its other
        // components stay.
        Destroy(this);
    }
}
