/*
 * Selects the weapon at index ButtonNum through the weapon icon when the step starts, skipping an
 * index past the end, then ends at once.
 */
using UnityEngine;

public class ChangeMainOrSub : CinemaPlayer
{
	public BattleWeaponIcon WeapIcon;
	public int ButtonNum = 0;

	public override void EndCinema()
	{
		base.EndCinema();
	}

	public override void StartCinema()
	{
		base.StartCinema();
		if(ButtonNum < WeapIcon.GetClickWeapon().Count)
		{
			WeapIcon.ClickWeapon(WeapIcon.GetClickWeapon()[ButtonNum]);
		}
		EndCinema();
	}
}
