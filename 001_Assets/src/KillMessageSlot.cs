/*
 * Drives one message row: its text, an optional type icon cut from an atlas, and a two-digit
 * counter drawn with digit sprites. SetIconAndCount picks the texture, UV region and size, fills
 * in the digits and flags the icon as pending. The next Update places the icon relative to the
 * message width and only then shows it. Visibility and fading are set by the owner through
 * SetVisible and SetAlpha, and the alpha goes through the CanvasGroup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class KillMessageSlot : MonoBehaviour
{
	public RawImage Icon;
	public RectTransform IconTrans;

	public Text Message;
	public RectTransform MessageRTrans;

	[SerializeField]
	private CanvasGroup _canvasGroup;

	/// <summary>
	/// Set once an icon has been configured. Update places and shows the icon, and SetKillMessage
	/// clears the flag so that a kill line keeps no icon.
	/// </summary>
	private bool _needSetIcon;

	public AnimatedUI IconAnime;

	private Vector2 _tmpVector2 = new Vector2();

	private Rect _tmpRect = new Rect ();

	public Image CountIconTens;
	public Image CountIconDigits;

	public Animator AniController;

	[SerializeField]
	private List<Sprite> _digitSpriteList;

	/// <summary>
	/// The counter shows two digits, so larger counts are clamped to this value.
	/// </summary>
	private int _maxCount = 99;

	public float offsetX = 80;

	public enum HitType
	{
		Normal,
		Torpedo,
		OnFire,
		Flooding,
	}

	/// <summary>
	/// The icon animation restarts only when the slot goes from hidden to visible. Hiding also
	/// hides the icon, which then waits for the next placement.
	/// </summary>
	public void SetVisible(bool visible)
	{
		if (visible) 
		{
			if(!this.gameObject.activeInHierarchy && IconAnime != null)
			{
				IconAnime.StartPlay();
			}
		}
		else
		{
			Icon.gameObject.SetActive(false);
		}
		this.gameObject.SetActive (visible);
	}

	public void SetKillMessage(string msg, Color textColor)
	{
		Message.text = msg;
		Message.color = textColor;
		Icon.gameObject.SetActive(false);
		_needSetIcon = false;
	}
    
	public void SetMessage(string msg, Color textColor)
	{
		Message.text = msg;
		Message.color = textColor;
	}

	public void SetIconAndCount(int num, HitType type)
	{
		// Without both digit images nothing is changed, not even the icon.
		if(CountIconDigits == null || CountIconTens == null)
		{
			return;
		}
			
		// The types differ only in texture, UV cell size and icon size. The numbers are kept
		// exactly as given.
		switch (type) 
		{
		case HitType.Normal:
			if(Icon != null)
			{
				Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None , "HitHint") as Texture;
				
				_tmpRect = Icon.uvRect;
				_tmpRect.width = 2f / 6f;
				_tmpRect.height = 1f / 5f;
				Icon.uvRect = _tmpRect;

				_tmpVector2.x = 683f;
				_tmpVector2.y = 293f;
				IconTrans.sizeDelta = _tmpVector2;
			}
			break;
		case HitType.Torpedo:
			if(Icon != null)
			{
				Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None , "TorpedoHit") as Texture;

				_tmpRect = Icon.uvRect;
				_tmpRect.width = 2f / 6f;
                _tmpRect.height = 1f / 7f;
				Icon.uvRect = _tmpRect;

				_tmpVector2.x = 683f;
				_tmpVector2.y = 293f;
				IconTrans.sizeDelta = _tmpVector2;
			}
			break;
		case HitType.OnFire:
			if(Icon != null)
			{
				Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None , "OnFireHint") as Texture;
				
				_tmpRect = Icon.uvRect;
				_tmpRect.width = 1f / 2f;
				_tmpRect.height = 1f / 4f;
				Icon.uvRect = _tmpRect;

				_tmpVector2.x = 256f;
				_tmpVector2.y = 128f;
				IconTrans.sizeDelta = _tmpVector2;

				// Fire and flooding banners never show a count, but only when an Icon is assigned.
				num = 0;
			}
			break;
		case HitType.Flooding:
			if(Icon != null)
			{
				Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.None , "FloodingHint") as Texture;
				
				_tmpRect = Icon.uvRect;
				_tmpRect.width = 1f / 2f;
				_tmpRect.height = 1f / 4f;
				Icon.uvRect = _tmpRect;

				_tmpVector2.x = 256f;
				_tmpVector2.y = 128f;
				IconTrans.sizeDelta = _tmpVector2;

				num = 0;
			}
			break;
		}

		// Example: 47 gives units 7 and tens 4. 5 gives tens 0, so the tens image is hidden. 0 or
		// less hides both. _digitSpriteList is indexed by digit value and needs entries 0 to 9.
		if(num > _maxCount)
		{
			num = _maxCount;
		}
		AniController.Play("Number", -1, 0f);
		if(num > 0)
		{
			int digits = num % 10;
			CountIconDigits.sprite = _digitSpriteList[digits];
			CountIconDigits.gameObject.SetActive(true);

			int tens = num / 10 % 10;
			if(tens <= 0)
			{
				CountIconTens.gameObject.SetActive(false);
			}
			else
			{
				CountIconTens.gameObject.SetActive(true);
				CountIconTens.sprite = _digitSpriteList[tens];
			}
		}
		else
		{
			CountIconDigits.gameObject.SetActive(false);
			CountIconTens.gameObject.SetActive(false);
		}

		_needSetIcon = true;
	}

	public void SetAlpha(float alphaValue)
	{
		_canvasGroup.alpha = alphaValue;
	}

	void Update()
	{
		if(_needSetIcon)
		{
			// The icon is shifted left by half the message width plus offsetX. For a width of 400,
			// x = -200 + 80 = -120, and the y position is kept.
			float messageLen = MessageRTrans.rect.width;
			RectTransform selfTrans = Icon.gameObject.transform as RectTransform;
			
			_tmpVector2.x = messageLen / 2 * (-1) + offsetX;
			_tmpVector2.y = selfTrans.anchoredPosition.y;
			selfTrans.anchoredPosition = _tmpVector2;
			
			Icon.gameObject.SetActive(true);
			_needSetIcon = false;
		}
	}
}
