/*
 * Confirmation dialog: Cancel just hides it. Confirm looks up the activity and store panels by
 * name through UIManager, starts the store's fast gold purchase with the activity panel, then
 * hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToStoreCheckPanel : BaseUIClass
{
	public GameObject Cancel_But;

	public GameObject Confirm_But;

	private void Awake()
	{
		UGUIListener.Get(this.Cancel_But).onClick = new UGUIListener.VoidDelegate(this.OnCancelButClickEvent);
		UGUIListener.Get(this.Confirm_But).onClick = new UGUIListener.VoidDelegate(this.OnConfirmButClickEvent);
	}

	private void OnDestroy()
	{
		UGUIListener.Get(this.Cancel_But).onClick = null;
		UGUIListener.Get(this.Confirm_But).onClick = null;
	}

	private void OnCancelButClickEvent(GameObject ob)
	{
		this.SetVisible(false);
	}

	private void OnConfirmButClickEvent(GameObject ob)
	{
		ActivityPanel compByName = UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel");
		GameStorePanel compByName2 = UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel");
		compByName2.FastBuyGold(compByName, true);
		this.SetVisible(false);
	}

	/// <summary>
	/// Visibility here is only the GameObject's active state.
	/// </summary>
	public override void SetVisible(bool isVisible)
	{
		if (isVisible)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
