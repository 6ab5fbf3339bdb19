/*
 * Turns the UI mask off whenever this object becomes enabled.
 */
using UnityEngine;

public class RegisterNewPart : MonoBehaviour
{
    
    void OnEnable()
    {
        UIMask.ins.SetEnable(false);
    }
    void OnDisable()
    {
        
    }
}
