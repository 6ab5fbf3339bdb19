/*
 * Counts bullet hits on this object's trigger. When HitCount reaches HitNum, it moves the tutorial
 * manager's CurrentStep to TargetStep and disables itself; each enable resets the count and
 * re-fetches the manager.
 */
using UnityEngine;
using UnityEngine.UI;

//辅助工具
//供教官击中敌方船只用的
public class TutorialEnemyCheckBullets : MonoBehaviour
{
    private int HitCount;

    private TutorialManager m_tutorialManager;
    //击中敌舰次数上限
    public int HitNum;

    //击中到一定次数后进入的阶段
    public Step TargetStep;

    private void OnEnable()
    {
        HitCount = 0;
        m_tutorialManager = NFLSceneManager._instance as TutorialManager;
    }

    private void OnDisable()
    {
        HitCount = 0;
        m_tutorialManager = null;
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Any collider carrying Wars_BulletsControl counts once per trigger entry.
        Wars_BulletsControl bullets = collider.transform.GetComponent<Wars_BulletsControl>();
        if (bullets != null)
        {
            HitCount++;
        }
    }

    private void Update()
    {
        // With HitNum at 0 or below, this passes on the first Update. Disabling stops further
        // checks, and OnDisable zeroes the count.
        if (HitCount >= HitNum)
        {
            Debug.Log("击中敌舰超过" + HitCount + "次，因此阶段" + m_tutorialManager.CurrentStep + "过渡到阶段" + TargetStep);
            m_tutorialManager.CurrentStep = TargetStep;
            enabled = false;
        }
    }
}
