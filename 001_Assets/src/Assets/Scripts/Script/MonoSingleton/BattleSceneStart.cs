using UnityEngine;

/// <summary>
/// Battle场景开始逻辑，预连接，无用
/// </summary>
public class BattleSceneStart : MonoBehaviour {

    /// <summary>
    /// 占领面板obj
    /// </summary>
	public GameObject OccupyPanelObj;

    // Use this for initialization
    void Start () 
	{
	
	}
}
