/*
 * Shows a rolling feed of kill lines in a fixed ring of slots. It also shows three single banners
 * for hits, fire and flooding, and a queued kill prompt animation. The Set methods only arm state:
 * they write the text, make the slot visible and start a 3-second timer or bump a counter. Update
 * then counts every timer down, passes the remaining time to the slot as its alpha, and hides the
 * element when the timer runs out. Shown kill slots sit under GridRoot, and expired or evicted
 * ones are moved to GridRoot's parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NorneDor;

public class KillMessage: MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and after it
	/// is destroyed; other code reaches the feed only through it.
	/// </summary>
	public static KillMessage Instance = null;

	public const int YouKillMsg = 2223;

	/// <summary>
	/// Ring of kill-line slots; _index is the next slot to write and wraps with modulo, so the list
	/// must not be empty.
	/// </summary>
	public List<KillMessageSlot> MessageList;

	public GameObject GridRoot;

	public Color Enemy;

	public Color Friend;

	public KillMessageSlot HitMessage;

	public KillMessageSlot OnFireMessage;

	public KillMessageSlot FloodingMessage;

	const int _maxShowCount = 3;

	const float _showTime = 3;

	private int _index;
	private int _nowShowCount = 0;
	private float _hitMessageTimer = 0;
	private float _onFireMessageTimer = 0;
	private float _floodingMessageTimer = 0;

	private Color _tmpColor;

	/// <summary>
	/// Remaining seconds per ring slot, keyed by slot index; a key exists only once that slot has
	/// been shown, which is why Update checks ContainsKey.
	/// </summary>
	private Dictionary<int,float> _timerDic = new Dictionary<int, float>();

	/// <summary>
	/// Hits counted while the hit banner stays up; it is reset to zero only when that banner times
	/// out.
	/// </summary>
	private int _hitCount = 0;

	public GameObject KillPromptObj;

	public float KillPromptLength;

	/// <summary>
	/// Pending kill prompts; Update starts at most one per frame and only while the prompt object
	/// is inactive.
	/// </summary>
	private int _killPromptCount = 0;

	private float _killPromptTimer = 0;

	private Animator _killAnimator;

    public void Init()
    {
        for (int i = 0; i < MessageList.Count; i++)
        {
            MessageList[i].Message.text = string.Empty;
            MessageList[i].SetVisible(false);
        }
    }

	public void SetKillMsg(string shooterName, string targetName, int msgID, CampType type)
	{
		// The text for msgID is built with both names substituted; an empty result is logged but
		// still shown.
		string msg = GamePlayUtility.StringReplaceString(msgID, shooterName, targetName);
		if(string.IsNullOrEmpty(msg))
		{
			Debug.LogError("Can't find kill message ID: " + msgID);
		}

		SetKillMsg(msg, type);
	}

    public void SetKillMsg(string msg, CampType type)
	{
		// A camp other than Enemy or Friend returns here before any slot, timer or counter is
		// touched.
		switch (type) {
		case CampType.Enemy:
			MessageList [_index].SetKillMessage (msg, Enemy);
			break;
		case CampType.Friend:
			MessageList [_index].SetKillMessage (msg, Friend);
			break;
		default:
			return;
		}
        _setTmpColor(MessageList[_index].Message.color, 1);
        MessageList[_index].SetVisible(true);   
		_timerDic[_index] = _showTime;
        _nowShowCount++;

		// Keeps at most three lines visible. With five slots, after slots 0 to 2 are shown and
		// slot 3 is written, the count becomes 4 and removeIndex = (3 - 3 + 5) % 5 = 0, so the
		// oldest line is hidden and its timer is zeroed.
		if (_nowShowCount > _maxShowCount) 
		{
            int removeIndex = (_index - _maxShowCount + MessageList.Count) %MessageList.Count;
			MessageList[removeIndex].gameObject.transform.SetParent(GridRoot.transform.parent);
			MessageList[removeIndex].SetVisible(false);
			_timerDic[removeIndex] = 0;
			_nowShowCount--;
		}

        MessageList[_index].gameObject.transform.SetParent(GridRoot.transform);
        _index = (_index + 1) % MessageList.Count;
	}

	public void SetKillPrompt()
	{
		_killPromptCount++;
	}

	public void SetHitMsg(int msgID, KillMessageSlot.HitType type)
	{
		string msg;
		Wars_Values.stringsDic.TryGetValue(msgID, out msg);
		if(string.IsNullOrEmpty(msg))
		{
			Debug.LogError("Can't find kill message ID: " + msgID);
		}

		SetHitMsg(msg, type);
	}

    public void SetHitMsg(string msg, KillMessageSlot.HitType type)
	{
		// Each call adds to the running count shown on the banner, and each call restarts its
		// timer.
		_hitCount++;
		HitMessage.SetIconAndCount(_hitCount, type);
		HitMessage.SetVisible(true);
		_hitMessageTimer = _showTime;
	}

	public void SetOnFireMsg(KillMessageSlot.HitType type)
	{
		OnFireMessage.SetIconAndCount(0, type);
		OnFireMessage.SetVisible(true);
		_onFireMessageTimer = _showTime;
	}

	public void SetFloodingMsg(KillMessageSlot.HitType type)
	{
		FloodingMessage.SetIconAndCount(0, type);
		FloodingMessage.SetVisible(true);
		_floodingMessageTimer = _showTime;
	}

    private void _setTmpColor(Color tc, float alpha)
    {
        _tmpColor.r = tc.r;
        _tmpColor.g = tc.g;
        _tmpColor.b = tc.b;
        _tmpColor.a = alpha;
    }

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (_nowShowCount > 0) 
		{
			for(int i=0; i < MessageList.Count; i++)
			{
				if(!_timerDic.ContainsKey(i))
				{
					continue;
				}

				// A timer at or below 0.0001 counts as expired. Otherwise the remaining seconds
				// are passed straight to SetAlpha.
				if(_timerDic[i] > 0.0001f)
				{
					_timerDic[i] -= Time.deltaTime;
					if (_timerDic[i] <= 0.0001f)
					{
						MessageList[i].gameObject.transform.SetParent(GridRoot.transform.parent);
						MessageList[i].SetVisible(false);
						_timerDic[i] = 0f;
						_nowShowCount--;
					}
					else
					{
						MessageList[i].SetAlpha(_timerDic[i]);
					}
				}
			}
		}

		if(_killPromptTimer > 0.0001f)
		{
			_killPromptTimer -= Time.deltaTime;
			if(_killPromptTimer <= 0.0001f)
			{
				_killPromptTimer = 0;
				KillPromptObj.SetActive(false);
			}
		}

		// Requires a prompt object; the animation restarts from its first frame, and the Animator
		// is looked up once and then cached.
		if(_killPromptCount > 0 && KillPromptObj != null && KillPromptObj.activeSelf == false)
		{
			_killPromptCount--;
			_killPromptTimer = KillPromptLength;
			KillPromptObj.SetActive(true);

			if(_killAnimator == null)
			{
				_killAnimator = KillPromptObj.GetComponent<Animator>();
			}
			
			if(_killAnimator != null)
			{
				_killAnimator.Play("GunFireKill", 0, 0f);
			}
		}

		// The banner's active state drives its timer, so hiding it elsewhere also stops the
		// countdown.
		if(HitMessage.gameObject.activeSelf)
		{
			_hitMessageTimer -= Time.deltaTime;
			if (_hitMessageTimer <= 0.0001f)
			{
				_hitMessageTimer = 0f;
				_hitCount = 0;
				HitMessage.SetVisible(false);
			}
			else
			{
				HitMessage.SetAlpha(_hitMessageTimer);
			}
		}

		if(OnFireMessage.gameObject.activeSelf)
		{
			_onFireMessageTimer -= Time.deltaTime;
			if (_onFireMessageTimer <= 0.0001f)
			{
				_onFireMessageTimer = 0f;
				OnFireMessage.SetVisible(false);
			}
			else
			{
				OnFireMessage.SetAlpha(_onFireMessageTimer);
			}
		}

		if(FloodingMessage.gameObject.activeSelf)
		{
			_floodingMessageTimer -= Time.deltaTime;
			if (_floodingMessageTimer <= 0.0001f)
			{
				_floodingMessageTimer = 0f;
				FloodingMessage.SetVisible(false);
			}
			else
			{
				FloodingMessage.SetAlpha(_floodingMessageTimer);
			}
		}
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public enum CampType
	{
		Enemy,
		Friend,
	}
}
