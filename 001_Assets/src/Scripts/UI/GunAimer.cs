/*
 * Shows per-weapon aim markers for the local player's selected gun or torpedo set. SetGunSetAimers
 * receives the weapons and mode, grows the marker pools from their templates, and deactivates the
 * markers. LateUpdate then activates the marker of each non-null weapon every frame. A gun
 * marker's horizontal offset shows how far the barrel is from its firing direction, its colour
 * shows readiness and its bar shows reload progress. Torpedo markers sit on the sea surface at the
 * launcher. GetFireAvailable reports whether any gun was ready on the last drawn frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Holds the images of one gun marker. GunAimer moves GunAim sideways and fills and tints
/// GunAimReload.
/// </summary>
public class GunAimObject : MonoBehaviour 
{
	/// <summary>
	/// 自身的Image
	/// </summary>
	public Image GunAim;
	/// <summary>
	/// CD四边都有的UI
	/// </summary>
	public Image GunAimReload;
	/// <summary>
	/// CD遮罩的Image
	/// </summary>
	public Image GunReloadMask;
}

public class GunAimer : MonoBehaviour 
{
	/// <summary>
	/// 枪标记
	/// </summary>
	public GunAimObject gunAimIcon;
	/// <summary>
	/// 鱼雷标记
	/// </summary>
	public TorpAimer TorpAimer;
	/// <summary>
	/// 标记可以射击颜色
	/// </summary>
	public Color ReadyColor;
	/// <summary>
	/// 标记旋转颜色
	/// </summary>
	public Color RotateColor;
	/// <summary>
	/// 鱼雷标记没有炮弹的颜色
	/// </summary>
	public Color DisabledColor;
	/// <summary>
	/// 标记没有角度了
	/// </summary>
	public Color NotInAngleColor;
	/// <summary>
	/// 当前设置的瞄准标记的炮
	/// </summary>
	public List<Wars_NavalGun> currentGunSets;
	/// <summary>
	/// 所有的瞄准标记
	/// </summary>
	public List<GunAimObject> gunAimers;
	/// <summary>
	/// 鱼雷标记集
	/// </summary>
	public List<TorpAimer> TorpAimers;
	/// <summary>
	/// 界面宽度
	/// </summary>
	public float width = 500;
	/// <summary>
	/// 减弱的点
	/// </summary>
	public float fadeOffWidth = 400;

	float _GunRot180;
	float _TargetRot180;
	float _diffRate;
	public float _alphaTimer;
	int _alphaDir = 1;
	bool _isTorp;
	Color _aimColor = new Color();
	/// <summary>
	/// Starts at 100, so GetFireAvailable returns true until the first frame that evaluates the
	/// weapon set.
	/// </summary>
	int _fireAvailableCount = 100;
	GameObject _TorpParent;
	void Awake()
	{	
		gunAimers = new List<GunAimObject>();
		currentGunSets = new List<Wars_NavalGun>();
		_aimColor = new Color();
	}

	void OnDestroy()
	{
	}

	void LateUpdate()
	{
		// When watching a ship other than the player's, the gun markers are hidden and the frame
		// ends before the ready count is recomputed.
		if(NFLSceneManager.observer != null && NFLSceneManager.observer != NFLSceneManager.player)
		{
			for(int i = 0; i < gunAimers.Count; i++)
			{
				if(gunAimers[i] != null && gunAimers[i].gameObject.activeSelf)
				{
					gunAimers[i].gameObject.SetActive(false);
				}
			}
			return;
		}
		_alphaTimer += 2f * Time.deltaTime * _alphaDir;
		if(currentGunSets != null && Camera.main != null)
		{
			float value = 0f;
			_fireAvailableCount = 0;
			for(int i = 0; i < currentGunSets.Count; i ++)
			{
				if(currentGunSets[i] != null)
				{
					if(_isTorp == false && i < gunAimers.Count)
					{
						if(!gunAimers[i].gameObject.activeSelf)
						{
							gunAimers[i].gameObject.SetActive(true);
						}
						
						// Gun yaw relative to the hull, minus the mount's rest angle GunRot, is
						// wrapped into -180..180 like the other two angles below.
						_GunRot180 = currentGunSets[i].transform.eulerAngles.y - currentGunSets[i].transform.root.eulerAngles.y - currentGunSets[i].shipValue.GunRot[currentGunSets[i].gunNum];
						if (_GunRot180 > 180) {
							_GunRot180 -= 360;
						} 
						else if (_GunRot180 < -180) 
						{
							_GunRot180 += 360;
						}


						_TargetRot180 = currentGunSets[i].shootingDir;
						if (_TargetRot180 > 180) {
							_TargetRot180 -= 360;
						} 
						else if (_TargetRot180 < -180) 
						{
							_TargetRot180 += 360;
						}

						
						_TargetRot180 = _GunRot180 - _TargetRot180;
						if (_TargetRot180  > 180) {
							_TargetRot180  -= 360;
						} 
						else if (_TargetRot180  < -180) 
						{
							_TargetRot180  += 360;
						}

						
						// The error in degrees is scaled so that 90° maps to the edge. For
						// example, a gun at 30° with a target at 75° gives -45°, a rate of -0.5,
						// and an x of -250 when width is 500.
						_diffRate = Mathf.Clamp(_TargetRot180 / 90, -1, 1);
					
						gunAimers[i].GunAim.rectTransform.localPosition = new Vector3(_diffRate * width, 0, 0);
						if(_alphaTimer > 1f)
						{
							_alphaDir = -1;
						}
						else if(_alphaTimer < 0f)
						{
							_alphaDir = 1;
						}

						// Only gun markers add to _fireAvailableCount; the torpedo branch never
						// does, so GetFireAvailable is false while torpedoes are selected.
						if(currentGunSets[i].NotAtShootAngle == false && currentGunSets[i].reloaded != 0)
						{
							_fireAvailableCount ++;
							_aimColor.r = ReadyColor.r;
							_aimColor.g = ReadyColor.g;
							_aimColor.b = ReadyColor.b;
						}
						else
						{
							_aimColor.r = RotateColor.r;
							_aimColor.g = RotateColor.g;
							_aimColor.b = RotateColor.b;
						}
						// Beyond fadeOffWidth / width (0.8 with the defaults), alpha falls
						// linearly to 0 at the edge. For example, |rate| 0.9 gives 0.5.
						if(Mathf.Abs(_diffRate) > fadeOffWidth / width)
						{
							_aimColor.a = 1f - (Mathf.Abs(_diffRate) - fadeOffWidth / width) / (1f - fadeOffWidth / width);
						}
						else
						{
							_aimColor.a = 1f;
						}
						// The reload bar stays full while at least one barrel is loaded. Only when
						// none is loaded does it show the largest per-barrel reload timer over the
						// maximum.
						value = currentGunSets[i].GetMaxReloadTime();
						if(currentGunSets[i].reloaded < currentGunSets[i].barrels )
						{
							if(currentGunSets[i].reloaded <= 0)
							{
								value = 0;
								for(int j = 0; j < currentGunSets[i].gunG.barrelCount; j ++)
								{
									if(currentGunSets[i].reloadTimer[j] > value)
									{
										value = currentGunSets[i].reloadTimer[j];
									}
								}
							}
						}
						int set = WeaponControl.GetCurrentSetUseType();
						// With no rounds of the current ammo type, the reload bar is hidden and
						// neither image's colour is updated.
						if(currentGunSets[i].gunL.bullets[set] <= 0)
						{
							gunAimers[i].GunAimReload.enabled = false;
						}
						else
						{
							if(!gunAimers[i].GunAimReload.enabled)
							{
								gunAimers[i].GunAimReload.enabled = true;
							}
							
							gunAimers[i].GunAimReload.fillAmount = value / currentGunSets[i].GetMaxReloadTime();
							
							gunAimers[i].GunAim.color = new Color(gunAimers[i].GunAim.color.r, gunAimers[i].GunAim.color.g, gunAimers[i].GunAim.color.b, _aimColor.a);
							gunAimers[i].GunAimReload.color = _aimColor;
						}
					}
					else if(_isTorp && i < TorpAimers.Count && TorpAimers[i].GunUse != null)
					{
						if(!TorpAimers[i].gameObject.activeSelf)
						{
							TorpAimers[i].gameObject.SetActive(true);
						}

						_GunRot180 = currentGunSets[i].transform.localEulerAngles.y;
						if (_GunRot180 > 180) {
							_GunRot180 -= 360;
						} 
						else if (_GunRot180 < -180) 
						{
							_GunRot180 += 360;
						}
						
						
						_TargetRot180 = currentGunSets[i].shootingDir;
						if (_TargetRot180 > 180) {
							_TargetRot180 -= 360;
						} 
						else if (_TargetRot180 < -180) 
						{
							_TargetRot180 += 360;
						}
						
						
						_diffRate = Mathf.Clamp((_GunRot180 - _TargetRot180) / 90, -1, 1);

						// Placed 0.1 above the highest wave level and turned only about the
						// vertical axis to the launcher's heading.
						TorpAimers[i].transform.position = new Vector3(TorpAimers[i].GunUse.transform.position.x, OceanControlSystem.waveAmplitude + OceanControlSystem.waveHeight + 0.1f, TorpAimers[i].GunUse.transform.position.z);
						TorpAimers[i].transform.eulerAngles = new Vector3(0, TorpAimers[i].GunUse.transform.eulerAngles.y, 0);
						

						// Torpedo stock is always read from slot 0, independent of the selected
						// ammo set.
						if(currentGunSets[i].gunL.bullets[0] > 0)
						{
							value = currentGunSets[i].GetMaxReloadTime();
							if(currentGunSets[i].reloaded <= 0)
							{
								value = 0;
								for(int j = 0; j < currentGunSets[i].gunG.barrelCount; j ++)
								{
									if(currentGunSets[i].reloadTimer[j] > value)
									{
										value = currentGunSets[i].reloadTimer[j];
									}
								}
							}

							TorpAimers[i].SetCDRate(value/ currentGunSets[i].GetMaxReloadTime());
						}
						
						if(currentGunSets[i].gunL.bullets[0] <= 0)
						{
							_aimColor.r = DisabledColor.r;
							_aimColor.g = DisabledColor.g;
							_aimColor.b = DisabledColor.b;
						}
						else if(TorpAimers[i].GunUse.NotAtShootAngle == false && currentGunSets[i].reloaded != 0)
						{
							_aimColor.r = ReadyColor.r;
							_aimColor.g = ReadyColor.g;
							_aimColor.b = ReadyColor.b;
						}
						else
						{
							_aimColor.r = RotateColor.r;
							_aimColor.g = RotateColor.g;
							_aimColor.b = RotateColor.b;
						}
						
						_aimColor.a = 1f;	
						
						TorpAimers[i].CDBar.color = _aimColor;
					}
				}
			}
		}
		if( NFLSceneManager.player!= null && NFLSceneManager.player.sunk )
		{
			HideAimer();
		}
	}
	
	public void HideAimer()
	{
		// Only the first marker's active state is tested: if it is inactive, the rest are assumed
		// hidden and are skipped.
		if(gunAimers != null && gunAimers.Count > 0 && gunAimers[0].gameObject.activeSelf)
		{
			for(int i = 0; i < gunAimers.Count; i ++)
			{
				if(gunAimers[i] != null)
				{
					gunAimers[i].gameObject.SetActive(false);
				}
			}
		}
		if(TorpAimers != null && TorpAimers.Count > 0 && TorpAimers[0].gameObject.activeSelf)
		{
			for(int i = 0; i < TorpAimers.Count; i ++)
			{
				if(TorpAimers[i] != null)
				{
					TorpAimers[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// TorpAimers must be non-null here, since its Count bounds the loop. The loop covers the
	/// largest of the three list lengths so that leftover markers are switched off. A null GunSets
	/// leaves the markers untouched but still clears currentGunSets, so LateUpdate then draws
	/// nothing.
	/// </summary>
	public void SetGunSetAimers(List<Wars_NavalGun> GunSets, bool isTorp)
	{
		if(GunSets != null)
		{
			bool _wasTorp = _isTorp;
			_isTorp = isTorp;
			for(int i = 0; i < GunSets.Count || i < gunAimers.Count || i < TorpAimers.Count; i ++)
			{
				if( i < GunSets.Count && GunSets[i] != null )
				{
					if(!_isTorp)
					{
						if(i >= gunAimers.Count)
						{
							// A new gun marker is cloned from the gunAimIcon template and
							// reparented under this UI transform with zeroed position and unit
							// scale.
							GunAimObject ga = ((GameObject) Instantiate(gunAimIcon.gameObject)).GetComponent<GunAimObject>();
							ga.GunAim.rectTransform.SetParent(transform);
							ga.GunAim.rectTransform.localPosition = Vector3.zero;
							ga.GunAim.rectTransform.localScale = Vector3.one;
							gunAimers.Add(ga);
						}
						gunAimers[i].gameObject.SetActive(false);
					}
					else
					{
						if(i >= TorpAimers.Count)
						{
							// Torpedo markers live in world space under a root object that is
							// created on first need and then reused.
							if(_TorpParent == null)
							{
								_TorpParent = new GameObject("_TorpParent");
							}
							TorpAimer ga = ((GameObject) Instantiate(TorpAimer.gameObject)).GetComponent<TorpAimer>();
							ga.transform.parent = _TorpParent.transform;
							ga.transform.localPosition = Vector3.zero;
							ga.transform.localScale = Vector3.one;
							TorpAimers.Add(ga);
						}
						TorpAimers[i].GunUse = GunSets[i];
						TorpAimers[i].gameObject.SetActive(false);
					}
				}
				else
				{
					if(!_isTorp)
					{
						if(i < gunAimers.Count)
						{
							gunAimers[i].gameObject.SetActive(false);
						}
					}
					else
					{
						if(i < TorpAimers.Count)
						{
							TorpAimers[i].gameObject.SetActive(false);
						}
					}
				}
				// On a mode switch, the previous mode's marker at each index is switched off.
				if(_wasTorp != _isTorp)
				{
					if(_isTorp)
					{
						if(i < gunAimers.Count)
						{
							gunAimers[i].gameObject.SetActive(false);
						}
					}
					if(_isTorp == false)
					{
						if(i < TorpAimers.Count)
						{
							TorpAimers[i].gameObject.SetActive(false);
						}
					}
				}
			}
		}
		currentGunSets = GunSets;
	}
	
	public bool GetFireAvailable()
	{
		return _fireAvailableCount > 0;
	}
}
