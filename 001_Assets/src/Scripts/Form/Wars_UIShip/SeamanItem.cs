/*
 * Shows one officer's small icon, loaded through GamePlayUtility from the officer's MiniIconID, on
 * a RawImage.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class SeamanItem : MonoBehaviour {
	public RawImage m_Icon;

	public void Show(WarsOfficerInfo seamanInfo) {
		m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Officer, seamanInfo.MiniIconID) as Texture;
	}
}
