/*
 * Shows one officer icon with a fixed text looked up by DieMsg when the slot wakes, and fades it
 * through its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class KillOfficerMessageSlot : MonoBehaviour
{
	public OfficerIcon Icon;
	public Text Message;

	[SerializeField]
	private CanvasGroup _canvasGroup;

	public const int DieMsg = 2266;

	public void SetIcon(WarsOfficerInfo info)
	{
		Icon.SetItem(info);
	}

	public void SetAlpha(float alphaValue)
	{
		_canvasGroup.alpha = alphaValue;
	}

	void Awake()
	{
		string msg;
		Wars_Values.stringsDic.TryGetValue(DieMsg, out msg);
		Message.text = msg;
	}

	void Update()
	{
	}
}
