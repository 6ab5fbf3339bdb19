/*
 * A tutorial ammo button. When enabled, it resets the player to ammo set 0 and points a finger
 * hint at itself. The first click switches the player to ammo set 1, removes its own handler,
 * moves the hint to the weapon control and arms the enemy's bullet check.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBulletsSwitch : MonoBehaviour {
    private TutorialManager m_tutorialManager;

	public Sprite[] m_BulletIconSprites;
	private Vector3 FingerPos;
    private Image BulletSprite; 
	private int BulletIndex;

	void OnEnable () {
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;
        BulletSprite = transform.GetComponent<Image>();
		BulletSprite.sprite = m_BulletIconSprites[0];
		
		if (NFLSceneManager.player != null)
		{
			NFLSceneManager.player.ammoSetUsing = 0;
			BulletIndex = NFLSceneManager.player.ammoSetUsing;
		}

        // Assignment replaces any other click handler on this object, rather than adding to it.
        UGUIListener.Get(gameObject).onClick = OnBulletClick;

        // The hint sits at 75% of the button's screen y. For example, 200 gives 150.
        FingerPos = new Vector3(transform.position.x, transform.position.y * 0.75f, transform.position.z);
        UIManager.ins.ShowFinger(FingerPos);
	}

	void OnDisable()
	{
        UGUIListener.Get(gameObject).onClick = null;

	}

	private void OnBulletClick(GameObject ob)
	{
		switch (BulletIndex)
		{
		case 0:
			NFLSceneManager.player.ammoSetUsing = 1;
			BulletSprite.sprite = m_BulletIconSprites[1];
                // Clearing the handler makes this a one-time switch; later clicks do nothing.
                UGUIListener.Get(gameObject).onClick = null;
                NFLSceneManager.singleScene = true;
                WeaponControl mWeaponControl = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI");
                // The hint is placed at half the weapon control's y position.
                Vector3 pos2 = new Vector3(mWeaponControl.transform.position.x, mWeaponControl.transform.position.y * 0.5f, mWeaponControl.transform.position.z);
                UIManager.ins.ShowFinger(pos2);

			Debug.Log("子弹已经切换为穿甲弹模式，并允许开炮！");

                // The ship is looked up by its instance name. Only the component lookup is
                // null-checked, not the returned ship.
                Wars_ShipLocalValue mWarMap = m_tutorialManager.GetShip("WuDao(JAPAN)(Clone)");
                TutorialEnemyCheckBullets enemyCheckBullets = mWarMap.GetComponent<TutorialEnemyCheckBullets>();
                if (enemyCheckBullets != null)
                {
                    enemyCheckBullets.enabled = true;
                    enemyCheckBullets.HitNum = 50;
                    enemyCheckBullets.TargetStep = Step.Step15;
                }
			
			break;

		case 1:
			NFLSceneManager.player.ammoSetUsing = 0;
			BulletSprite.sprite = m_BulletIconSprites[0];
			break;

		}
	}
}
