/*
 * Disables the UI mask whenever this object is enabled.
 */
using UnityEngine;

public class ServerPart : MonoBehaviour
{
    
    void OnEnable()
    {
        UIMask.ins.SetEnable(false);
    }
    void OnDisable()
    {
        
    }
}
