/*
 * Component whose Start and Update callbacks are empty, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialCrossShair : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
