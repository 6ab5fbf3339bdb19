/*
 * Every _checkInterval seconds, shows or hides this object's MeshRenderer. It is always shown
 * while the minimap is open. Otherwise it is shown only when the player is farther on the x/z
 * plane from the object's position than half its smaller x/z scale times a configured factor.
 */
using UnityEngine;
using System;
using NorneDor;


public class ProcessBorderVisible : MonoBehaviour
{
	public float _checkInterval = 0.2f;        //检查间隔
	private float _timer = 0;
	private Transform _borderLine;
	private MeshRenderer _mesh;

    void Start ()
    {
	
	}
	
	void Update ()
    {
        // _timer starts at 0, so the first check runs on the first Update.
        if (_timer > 0.0001f)
        {
            _timer -= Time.deltaTime;
        }
        else
        {
            _timer = _checkInterval;
            if (_borderLine == null)
            {
                _borderLine = this.gameObject.transform;
            }
            if (_borderLine == null)
            {
                return;
            }

            if (_mesh == null)
            {
                _mesh = _borderLine.gameObject.GetComponent<MeshRenderer>();
            }
            if (_mesh == null)
            {
                return;
            }

            // If the config entry or the player is missing, the renderer keeps whatever state it
            // last had.
            GlobalSettingCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<GlobalSettingCfg>(CfgType.GlobalSetting, 3);
            if (cfg == null)
            {
                return;
            }

            float bordarMinLen = _borderLine.localScale.x < _borderLine.localScale.z ? _borderLine.localScale.x : _borderLine.localScale.z;
            float bordarMaxLen = Mathf.Max(_borderLine.localScale.x, _borderLine.localScale.z) * 0.5f;
            // Squared values avoid a square root. With scales 100 and 200 and a factor of 0.8, the
            // radius is 100 × 0.5 × 0.8 = 40, so the threshold is 1600; a player 50 away gives
            // 2500, and the mesh is shown.
            float sqDisDistance = Mathf.Pow(bordarMinLen * 0.5f * Convert.ToSingle(cfg.Value), 2);
			if(NFLSceneManager.player == null)
				return;
				// Without a minimap panel the renderer is left unchanged.
				if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
				{
					if(UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").GetMapOpenState())
					{
						_mesh.enabled = true;
					}
					else
					{
						float sqDis = Mathf.Pow(NFLSceneManager.player.transform.position.x - _borderLine.position.x, 2) 
						                 + Mathf.Pow(NFLSceneManager.player.transform.position.z - _borderLine.position.z, 2);
						if (sqDis - sqDisDistance > 0.0001f)
						{
							_mesh.enabled = true;
						}
						else
						{
							_mesh.enabled = false;
						}
					}
				}
        }
	}
}
