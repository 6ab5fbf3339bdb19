/*
 * Fades a UI Text's color from OriginalColor to FinalColor by the base class's timeValue while the
 * cinema is processed. OnEnable resets the timing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class TextPlayer : CinemaPlayer
{
	
	
	public float OriginalTextSize;
	public Color OriginalColor;
	
	public float FinalTextSize;
	public Color FinalColor;
	
	
	private Text _textobj;
	void Awake()
	{
		_textobj = GetComponent<Text>();
		if(_textobj == null)
		{
			Debug.Log("Null Text Obj : " + gameObject.name + " , Destroy Component now !");
			// The component is kept, and later ProcessCinema calls would find _textobj null.
			return;
		}
		
		// Unless the scene's own start state is used, the text begins at OriginalColor.
		if(!useStartStatus)
		{
			_textobj.color = OriginalColor;
		}

	}
	
	void Update()
	{
		CheckPlay();
	}


	void OnEnable()
	{
		ResetCinema();
	}

	/// <summary>
	/// This override does not call base.StartCinema.
	/// </summary>
	public override void StartCinema()
	{

	}
	
	public override void EndCinema ()
	{
		base.EndCinema ();
	}

	public override void ProcessCinema()
	{
		_textobj.color = Color.Lerp(OriginalColor, FinalColor, timeValue);
	}
}
