/*
 * Keeps its GameObject alive across scene loads via DontDestroyOnLoad.
 */
using UnityEngine;

/// <summary>
/// 挂EventSystem上使其在切换新场景的时候不会被销毁
/// </summary>
public class EventSystemAlive : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
	
}
