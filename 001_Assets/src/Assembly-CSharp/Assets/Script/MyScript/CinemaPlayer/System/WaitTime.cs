/*
 * Does nothing of its own beyond running the base CheckPlay each frame. Every override is empty or
 * only calls the base class.
 */
using UnityEngine;

public class WaitTime : CinemaPlayer {

    public void Awake()
    {

    }

    void OnDestroy()
    {

    }

    void OnEnable()
    {
        ResetCinema();
    }

    public override void ResetCinema()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        CheckPlay();
    }

    void OnDisable()
    {

    }

    public override void EndCinema()
    {
        base.EndCinema();
    }

    public override void ProcessCinema()
    {
      

    }
}
