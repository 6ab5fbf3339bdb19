/*
 * Builds a row of dots under this transform and highlights one of them. InitLoopPoints destroys
 * the existing children and clones the Point prefab Num times. SetPointFocused switches each dot's
 * Normal and Choiced children so that at most one dot shows as selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoopPoints : MonoBehaviour
{
	private List<GameObject> Points = new List<GameObject>();

	public void InitLoopPoints(int Num)
	{
		foreach (Transform transform in base.transform)
		{
			if (transform != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		this.Points.Clear();
		RectTransform component = base.transform.GetComponent<RectTransform>();
		GameObject original = Resources.Load("Prefabs/Activity/Point") as GameObject;
		for (int i = 0; i < Num; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original);
			gameObject.transform.SetParent(base.transform);
			gameObject.transform.localEulerAngles = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.SetActive(true);
			// Dots run leftward from the parent: i=0 sits 10 units left of it, i=1 sits 25 units
			// left, and each later dot sits 15 units further.
			gameObject.transform.GetComponent<RectTransform>().position = new Vector3(component.position.x - 10f - (float)i * 15f, component.position.y, component.position.z);
			this.Points.Add(gameObject);
		}
	}

	public void SetPointFocused(int index)
	{
		// Indexes count from the other end of the list. With 4 dots, index 0 highlights Points[3],
		// the leftmost, and index 3 highlights Points[0]. An index out of range highlights none.
		int num = this.Points.Count - 1 - index;
		int i = 0;
		int count = this.Points.Count;
		while (i < count)
		{
			if (i == num)
			{
				this.Points[i].transform.FindChild("Normal").gameObject.SetActive(false);
				this.Points[i].transform.FindChild("Choiced").gameObject.SetActive(true);
			}
			else
			{
				this.Points[i].transform.FindChild("Normal").gameObject.SetActive(true);
				this.Points[i].transform.FindChild("Choiced").gameObject.SetActive(false);
			}
			i++;
		}
	}
}
