/*
 * Shows the player's turning on a dial and two fill bars each frame. Update picks a scale by hull
 * class, divides trueTurnAngle by it, and fills the right bar for positive results and the left
 * bar for negative ones. The dial is rotated from trueTurn, but only when that value has moved
 * more than 0.01 since the last rotation. Reset zeroes the player's turn values and the dial.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 航海罗盘类
/// 航海罗盘和陀螺类-UI组件
/// </summary>
public class TurningIndicator : MonoBehaviour
{
	public GameObject Indicator;
	public Image LeftTurn;
	public Image RightTurn;

	/// <summary>
	/// Per-class divisors for trueTurnAngle; carriers use the cruiser value, and unknown classes
	/// use the destroyer value with an error log.
	/// </summary>
	public float Destroyer=0.4f;
	//驱逐
	public float BattleShip=0.12f;
	//战列
	public float Cruiser=0.22f;
	//巡洋
    //航母不另外配置，使用巡洋的值。
	public Wars_SceneManage _battleScene;

	/// <summary>
	/// Degrees of dial rotation per unit of trueTurn: a trueTurn of 0.5 gives a z angle of -18.5.
	/// </summary>
	private const float _angleScaleValue=37f;//角度换算比例

	private float previousValue=0f;

	private bool _isTurning;

	/// <summary>
	/// Bar fill is (1 - 0.42) = 0.58 times the absolute turn ratio.
	/// </summary>
	public float TurnOffset = 0.42f;


	public void Reset(){
		// Also resets previousValue so the next Update compares against 0.
		previousValue=0f;
		NFLSceneManager.player.trueTurn=0.0f;
		NFLSceneManager.player.turnAngle=0.0f;
		Indicator.transform.eulerAngles=Vector3.zero;
	}

	private void _processTurningSound(){
	}

	void Start()
	{
		if (_battleScene == null && GameObject.FindWithTag("SceneStatus") != null)
		{
			_battleScene = GameObject.FindWithTag("SceneStatus").GetComponent<Wars_SceneManage>();
		}
	}
	void Update()
	{
		if (NFLSceneManager.player != null&&Indicator!=null)
		{
			float realTurn = 1f;
			switch(NFLSceneManager.player.shipData.type)
			{
			case HULLClASSIFICATION.DD:
				realTurn = Destroyer;
				break;
			case HULLClASSIFICATION.BC:
			case HULLClASSIFICATION.BB:
				realTurn = BattleShip;
				break;
			case HULLClASSIFICATION.CL:
			case HULLClASSIFICATION.CA:
				realTurn = Cruiser;
				break;
			case HULLClASSIFICATION.CV:
				realTurn = Cruiser;
				break;
			default:
				realTurn = Destroyer;
				DebugHandler.LogError("can't find the ship type for ture turn angle");
				break;
			}

			float turnAngle = NFLSceneManager.player.trueTurnAngle;
			// Example: a cruiser with trueTurnAngle 0.11 gives 0.5, so the right bar fills to
			// 0.29. At exactly 0, both checks run and both bars end at 0.
			float processor = (turnAngle/realTurn);
			if(processor>=0.0f){
				LeftTurn.fillAmount = 0.0f;
				RightTurn.fillAmount=(1.0f-TurnOffset)*Mathf.Abs(processor);
			}

			if(processor<=0.0f){
				LeftTurn.fillAmount = ((1.0f-TurnOffset)*Mathf.Abs(processor));
				RightTurn.fillAmount = 0.0f;
			}

			// _isTurning is set once either bar reaches 0.33 and is never cleared in this class.
			if(!_isTurning){
				if(LeftTurn.fillAmount>=0.33f || RightTurn.fillAmount>=0.33f){
					_isTurning = true;
					_processTurningSound();
				}
			}

			// previousValue changes only when the dial turns, so slow drift builds up until it
			// passes 0.01.
			if(Mathf.Abs(previousValue-NFLSceneManager.player.trueTurn)>0.01f){
				previousValue=NFLSceneManager.player.trueTurn;
				Indicator.transform.eulerAngles = new Vector3(0,0,((NFLSceneManager.player.trueTurn)*_angleScaleValue*-1.0f));
			}
		}
	}

}
