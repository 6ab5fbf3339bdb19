/*
 * Holds the colors, RawImage indicators and thresholds for deck and belt armor display. Start
 * caches the scene manager cast to TutorialManager, and this cast throws if the instance is
 * another type.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialArmorSystem : MonoBehaviour {
	public Color Red = new Color(1, 0, 0);	//红色，百分之五十
	public Color Black = new Color(0, 0, 0);  //黑色，命中沉没
	public RawImage[] Deck;
	public RawImage[] BeltLeft;
	public RawImage[] BeltRight;

	public const int BaseHpPerArmor = 60;
    
	public const float RedArmorPercentage = 0.5f;

    public const float BlackArmorPercentage = 0;
    private TutorialManager m_tutorialManager;

	void Start () {
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;
	}

	void Update () {
	}
}
