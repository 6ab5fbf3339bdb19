/*
 * Displays one task as a list entry: its name and icon, a pop-up with detail text, a progress
 * slider and up to two reward slots, plus a claim button and a finished marker chosen by the
 * task's achieve state. ShowTask binds a task and sets this component's progress and state
 * callbacks on it. Later progress callbacks refresh the pop-up only while it is active, and state
 * callbacks ask the shared TasksPanel to rebuild its current group. Long-pressing a reward icon
 * shows a tooltip, and releasing hides it. OnDestroy clears the listener callbacks and the task's
 * event fields, so the task stops calling into a destroyed component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TaskUI : MonoBehaviour
{
	public RawImage TaskIcon;
	public Text TaskName;
	public GameObject RewardBut;
	public GameObject PopMenu;
	public Text PopMenu_TaskDetail;
	public Slider PopMenu_ProgressSlider;
	public Text PopMenu_ProgressText;
	public RawImage Reward1_Icon;
	public Text Reward1_Text;
	public RawImage Reward2_Icon;
	public Text Reward2_Text;
	public GameObject FinishedState;

	/// <summary>
	/// Set only by a ShowTask call made while this is null, which after Init means the first call.
	/// The pop-up and the claim button read this field.
	/// </summary>
	public Task task;
	/// <summary>
	/// The item reward shown in each slot, used for the long-press tooltip. It is null when the
	/// slot shows gold, silver or medal, so pressing that slot shows no tooltip.
	/// </summary>
	public Reward reward1_Item;
	public Reward reward2_Item;

	void Awake()
	{
		if(RewardBut != null)
		{
			UGUIListener.Get(RewardBut).onClick = OnRewardBut;
		}
		if(Reward1_Icon != null)
		{
			UGUIListener.Get(Reward1_Icon.gameObject).onLongPress = _longPressRewardIcon1;
			UGUIListener.Get(Reward1_Icon.gameObject).onLongPressUp = _longPressUpRewardIcon1;
		}
		if(Reward2_Icon != null)
		{
			UGUIListener.Get(Reward2_Icon.gameObject).onLongPress = _longPressRewardIcon2;
			UGUIListener.Get(Reward2_Icon.gameObject).onLongPressUp = _longPressUpRewardIcon2;
		}

		// Runs after the listeners are attached.
		Init();
	}

	void Start()
	{
	}

	void OnEnable()
	{

	}

	void Init()
	{
		task = null;

		// The claim button stays hidden until ShowTask sees the CompletedAndNotRewarded state.
		RewardBut.SetActive(false);
	}

	void OnDestroy()
	{
		if(RewardBut != null)
		{
			UGUIListener.Get(RewardBut).onClick = null;
		}
		if(Reward1_Icon != null)
		{
			UGUIListener.Get(Reward1_Icon.gameObject).onLongPress = null;
			UGUIListener.Get(Reward1_Icon.gameObject).onLongPressUp = null;
		}
		if(Reward2_Icon != null)
		{
			UGUIListener.Get(Reward2_Icon.gameObject).onLongPress = null;
			UGUIListener.Get(Reward2_Icon.gameObject).onLongPressUp = null;
		}

		if(task != null)
		{
			task.updateTaskProgressEvent = null;
			task.updateTaskStateEcent = null;
		}
	}

	void _longPressRewardIcon1(GameObject obj)
	{
		if(reward1_Item != null)
		{
			// The icon's RectTransform is passed so TipPanel can position the tooltip relative to
			// the pressed icon.
			RectTransform trans = Reward1_Icon.transform as RectTransform;

			TipPanel.Instance.SetItemInfo(reward1_Item.RewardName, reward1_Item.RewardDescr, reward1_Item.RewardIcon, trans);
		}
	}

	void _longPressRewardIcon2(GameObject obj)
	{
		if(reward2_Item != null)
		{
			RectTransform trans = Reward2_Icon.transform as RectTransform;

			TipPanel.Instance.SetItemInfo(reward2_Item.RewardName, reward2_Item.RewardDescr, reward2_Item.RewardIcon, trans);
		}
	}

	void _longPressUpRewardIcon1(GameObject obj)
	{
		TipPanel.Instance.SetVisible(false);
	}

	void _longPressUpRewardIcon2(GameObject obj)
	{
		TipPanel.Instance.SetVisible(false);
	}

	void ShowPopMenu()
	{
		UpdatePopMenu();
	}

	void UpdatePopMenu()
	{
		PopMenu_TaskDetail.text = task.Detail;

		// The float casts avoid integer division. For example, 3 of 10 events gives 0.3 on the
		// slider and "3/10" as text.
		float progress = (float)task.EventCurrentNum / (float)task.EventNum;
		PopMenu_ProgressSlider.value = progress;
		PopMenu_ProgressText.text = task.EventCurrentNum.ToString() + "/" + task.EventNum.ToString();

		// No currency reward: slots come from the item list. One item hides slot 2, and two items
		// fill both slots. Any other count leaves the slots as they were.
		if(task.GoldNum == 0 && task.SilverNum == 0 && task.MedalNum == 0)
		{
			if(task.RewardList.Count == 1)
			{
				SetReward1(task.RewardList[0].RewardIcon, task.RewardList[0].RewardNum.ToString());
				reward1_Item = task.RewardList[0];
				reward2_Item = null;

				HideReward2();
			}
			else if(task.RewardList.Count == 2)
			{
				SetReward1(task.RewardList[0].RewardIcon, task.RewardList[0].RewardNum.ToString());
				reward1_Item = task.RewardList[0];

				SetReward2(task.RewardList[1].RewardIcon, task.RewardList[1].RewardNum.ToString());
				reward2_Item = task.RewardList[1];
			}
		}

		// Exactly one currency is nonzero: it takes slot 1, and slot 2 shows the first item or is
		// hidden. For example, Gold 50 with one item gives slot 1 "50" with the gold texture and
		// slot 2 the item.
		if((task.GoldNum != 0 && task.SilverNum == 0 && task.MedalNum == 0) ||
			(task.GoldNum == 0 && task.SilverNum != 0 && task.MedalNum == 0) ||
			(task.GoldNum == 0 && task.SilverNum == 0 && task.MedalNum != 0))
		{
			reward1_Item = null;

			if(task.GoldNum != 0)
			{
				SetReward1(TasksPanel._ins.Gold, task.GoldNum.ToString());
			}
			else if(task.SilverNum != 0)
			{
				SetReward1(TasksPanel._ins.Silver, task.SilverNum.ToString());
			}
			else if(task.MedalNum != 0)
			{
				SetReward1(TasksPanel._ins.Medal, task.MedalNum.ToString());
			}

			if(task.RewardList.Count == 0)
			{
				reward2_Item = null;

				HideReward2();
			}
			else if(task.RewardList.Count == 1)
			{
				SetReward2(task.RewardList[0].RewardIcon, task.RewardList[0].RewardNum.ToString());
				reward2_Item = task.RewardList[0];
			}
		}

		// Exactly two currencies are nonzero: both fill the slots in gold, silver, medal order.
		// With all three nonzero, no branch matches and the slots keep their earlier contents.
		if((task.GoldNum != 0 && task.SilverNum != 0 && task.MedalNum == 0) ||
			(task.GoldNum == 0 && task.SilverNum != 0 && task.MedalNum != 0) ||
			(task.GoldNum != 0 && task.SilverNum == 0 && task.MedalNum != 0))
		{
			reward1_Item = null;
			reward2_Item = null;

			if(task.MedalNum == 0)
			{
				SetReward1(TasksPanel._ins.Gold, task.GoldNum.ToString());
				SetReward2(TasksPanel._ins.Silver, task.SilverNum.ToString());
			}
			else if(task.GoldNum == 0)
			{
				SetReward1(TasksPanel._ins.Silver, task.SilverNum.ToString());
				SetReward2(TasksPanel._ins.Medal, task.MedalNum.ToString());
			}
			else if(task.SilverNum == 0)
			{
				SetReward1(TasksPanel._ins.Gold, task.GoldNum.ToString());
				SetReward2(TasksPanel._ins.Medal, task.MedalNum.ToString());
			}
		}
	}

	/// <summary>
	/// Loads the icon by item path. The Texture overload below takes the currency textures held by
	/// TasksPanel.
	/// </summary>
	void SetReward1(string texturePath, string count)
	{
		//icon
		if(!Reward1_Icon.transform.parent.gameObject.activeSelf)
			Reward1_Icon.transform.parent.gameObject.SetActive(true);

		// Re-enables the parts that HideReward2 or the scene may have disabled, because the same
		// slot is reused for every refresh.
		if(!Reward1_Icon.enabled)
			Reward1_Icon.enabled = true;
		Reward1_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, texturePath) as Texture;

		//text
		if(!Reward1_Text.enabled)
			Reward1_Text.enabled = true;
		Reward1_Text.text = count;
	}

	void SetReward1(Texture texture, string count)
	{
		//icon
		if(!Reward1_Icon.transform.parent.gameObject.activeSelf)
			Reward1_Icon.transform.parent.gameObject.SetActive(true);

		if(!Reward1_Icon.enabled)
			Reward1_Icon.enabled = true;
		Reward1_Icon.texture = texture;

		//text
		if(!Reward1_Text.enabled)
			Reward1_Text.enabled = true;
		Reward1_Text.text = count;
	}

	void SetReward2(string texturePath, string count)
	{
		//icon
		if(!Reward2_Icon.transform.parent.gameObject.activeSelf)
			Reward2_Icon.transform.parent.gameObject.SetActive(true);

		if(!Reward2_Icon.enabled)
			Reward2_Icon.enabled = true;
		Reward2_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, texturePath) as Texture;

		//text
		if(!Reward2_Text.enabled)
			Reward2_Text.enabled = true;
		Reward2_Text.text = count;
	}

	void SetReward2(Texture texture, string count)
	{
		//icon
		if(!Reward2_Icon.transform.parent.gameObject.activeSelf)
			Reward2_Icon.transform.parent.gameObject.SetActive(true);

		if(!Reward2_Icon.enabled)
			Reward2_Icon.enabled = true;
		Reward2_Icon.texture = texture;

		//text
		if(!Reward2_Text.enabled)
			Reward2_Text.enabled = true;
		Reward2_Text.text = count;
	}

	/// <summary>
	/// Disables only the components and leaves the parent object active, so SetReward2 can show the
	/// slot again.
	/// </summary>
	void HideReward2()
	{
		if(Reward2_Icon.enabled)
			Reward2_Icon.enabled = false;

		if(Reward2_Text.enabled)
			Reward2_Text.enabled = false;
	}

	void OnRewardBut(GameObject ob)
	{
		// Restores the state callback if it was cleared, so the result of the reward request
		// updates this entry.
		if(task.updateTaskStateEcent == null)
		{
			task.updateTaskStateEcent = OnUpdateTaskStateUI;
		}

		if(task.RewardList.Count >= 1)
		{
			//check the bag has enough empty slots for the reward items
			int emptyBagCapacity = Wars_Values.p_data.GetEmptySlotByType(NorneDor.GoodsType.ITEM);
			if(task.RewardList.Count <= emptyBagCapacity)
			{
				//request task reward
				TaskManager._ins.RequestAchieveWard(task.Id);
			}
			else
			{
				MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5001);
			}
		}
		else
		{
			//request task reward
			TaskManager._ins.RequestAchieveWard(task.Id);
		}
	}
	
	public void ShowTask(Task task)
	{
		if(this.task == null)
		{
			this.task = task;

			//subscribe event
			this.task.updateTaskProgressEvent = OnUpdateTaskProgressUI;
			this.task.updateTaskStateEcent = OnUpdateTaskStateUI;
		}
		
		//task name
		TaskName.text = task.Name;
		
		//task icon
		TaskIcon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, task.Icon) as Texture;
		
		//init pop menu
		ShowPopMenu();
		
		// The switch reads the parameter, not the bound field. CompletedAndNoReward changes no
		// visibility.
		switch(task.AchieveState)
		{
		case AchieveState.NotCompleted:
			PopMenu_ProgressSlider.gameObject.SetActive(true);
			RewardBut.SetActive(false);
			FinishedState.SetActive(false);
			break;
		case AchieveState.CompletedAndNoReward:
			break;
		case AchieveState.CompletedAndNotRewarded:
			PopMenu_ProgressSlider.gameObject.SetActive(false);
			RewardBut.SetActive(true);
			FinishedState.SetActive(false);

			// Tells the active TasksPanel that a reward is claimable.
			if(TasksPanel._ins != null && TasksPanel._ins.gameObject.activeSelf)
				TasksPanel._ins._isReady = true;
			break;
		case AchieveState.Rewarded:
			PopMenu_ProgressSlider.gameObject.SetActive(false);
			RewardBut.SetActive(false);
			FinishedState.SetActive(true);
			break;
		}
	}
	
	public void OnUpdateTaskProgressUI()
	{
		// Does nothing if the pop-up is not assigned. Otherwise the pop-up refreshes only while
		// open, and ShowTask fills it the next time it runs.
		if(PopMenu == null)
			return;

		if(PopMenu.activeSelf)
		{
			UpdatePopMenu();
		}
	}
	
	public void OnUpdateTaskStateUI()
	{
		if(TasksPanel._ins != null && this.gameObject.activeSelf)
		{
			// Rebuilds the panel's group at its last index, which re-runs ShowTask on the shown
			// entries.
			TasksPanel._ins.UpdateCurrentGroup(TasksPanel._ins.m_LastIndex);
		}

		if(TasksPanel._ins != null)
		{
			// Runs whenever the panel exists, even if this entry is inactive.
			TasksPanel._ins.CheckSpecTaskIsRewarding(task.AchieveType);
		}
	}
}
