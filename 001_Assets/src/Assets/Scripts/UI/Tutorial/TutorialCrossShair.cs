using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialCrossShair : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
