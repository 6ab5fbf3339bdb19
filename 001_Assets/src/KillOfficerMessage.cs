/*
 * Shows officer-icon notices that fade out after 3 seconds, using pooled copies of a prototype
 * slot. Each new notice takes a slot from the queue, or clones the prototype, puts it under the
 * prototype's parent and starts its timer. _messageList and _timerList are parallel lists matched
 * by index. Update fades each notice and, on expiry, moves it to the grandparent, hides it and
 * queues it for reuse. Kill text is forwarded to KillMessage.Instance, which must exist.
 */
using UnityEngine;
using NorneDor;
using System.Collections.Generic;

public class KillOfficerMessage: MonoBehaviour
{
	public static KillOfficerMessage Instance = null;

	public const int YouKillMsg = 2223;

	public KillOfficerMessageSlot MessagePrototype;

	const float _showTime = 3;

	private List<KillOfficerMessageSlot> _messageList = new List<KillOfficerMessageSlot>();

	private List<float> _timerList = new List<float>();

	private List<int> _removeList = new List<int>();

	private Queue<KillOfficerMessageSlot> _messageQueue = new Queue<KillOfficerMessageSlot>();

	public void SetKillOfficerMsg(string shooterName, string targetName, int msgID, KillMessage.CampType type)
	{
		KillMessage.Instance.SetKillMsg(shooterName, targetName, msgID, type);
 	}

	public void SetKillOfficerIcon(WarsOfficerInfo info)
	{
		KillOfficerMessageSlot slot = null;
		// Reused slots keep the state they had when they expired. Only the icon is refreshed
		// before showing.
		if(_messageQueue.Count > 0)
		{
			slot = _messageQueue.Dequeue();
			slot.transform.SetParent(MessagePrototype.transform.parent);
		}
		else
		{
			slot = Instantiate(MessagePrototype).GetComponent<KillOfficerMessageSlot>();
			slot.transform.SetParent(MessagePrototype.transform.parent);
			slot.gameObject.transform.localScale = MessagePrototype.transform.localScale;
		}

		slot.SetIcon(info);
		slot.gameObject.SetActive(true);

		_messageList.Add(slot);
		_timerList.Add(_showTime);
	}

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if(_timerList.Count > 0)
		{
			// The loop runs backwards so that RemoveAt on both parallel lists does not skip the
			// next entry.
			for(int i = _timerList.Count - 1; i >= 0; i--)
			{
				_timerList[i] -= Time.deltaTime;
				if(_timerList[i] <= 0.0001f)
				{
					_messageList[i].transform.SetParent(MessagePrototype.transform.parent.parent);
					_messageList[i].gameObject.SetActive(false);
					_messageQueue.Enqueue(_messageList[i]);
					_timerList.RemoveAt(i);
					_messageList.RemoveAt(i);
				}
				else
				{
					_messageList[i].SetAlpha(_timerList[i]);
				}
			}
		}

	}

	void OnDestroy()
	{
		Instance = null;
	}
}
