/*
 * Loads the first icon of the reward passed to SetLoopIcon into a RawImage, and keeps that reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoopIcon : MonoBehaviour
{
	public RawImage icon;

	private ActivityReward actReward;

	public void SetLoopIcon(ref ActivityReward curActReward)
	{
		this.actReward = curActReward;
		this.icon.texture = (GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None, this.actReward.Icon1) as Texture);
	}
}
