/*
 * Calls its ocean-sound method once on Start, then checks the battle type.
 */
using UnityEngine;

public class OceanSound : MonoBehaviour
{
    void _playOceanSound()
    {
    }
    void Start()
    {
        _playOceanSound();

        if (Wars_Values.CombatData.battleType > 1)
        {
        }
    }

    void Update()
    {
    }
}
