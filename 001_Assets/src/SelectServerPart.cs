/*
 * Turns the UI mask off each time this object is enabled.
 */
using UnityEngine;

public class SelectServerPart : MonoBehaviour
{
    
    void OnEnable()
    {
        UIMask.ins.SetEnable(false);
    }
    void OnDisable()
    {
        
    }
}
