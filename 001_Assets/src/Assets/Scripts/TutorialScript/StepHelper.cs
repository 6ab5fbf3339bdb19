/*
 * At scene start, begins each listed cinema player in list order. It then records a
 * tutorial-entered analytics event for players whose progress is still 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepHelper : MonoBehaviour {

	public List<CinemaPlayer> StartPlayList;
	
	// Use this for initialization
	void Start () {
		for (int i = 0; i < StartPlayList.Count; i++) {
			StartPlayList[i].StartCinema();
		}

		if (Wars_Values.p_data.progress == 0)
		{
			GameAnalysticsHandler._ins.SetEventGameProgress(GameAnalysticsHandler.GameProgressEnum.NewPlayerEnterTutorial);
		}
	}

	void Update () {
	}

}
