/*
 * Records whether a dialog panel is shown on the left or the right, and SetInfo branches on that
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaLogPanel : MonoBehaviour {

	public ShowType m_ShowType;

	public void SetInfo()
	{
		switch( m_ShowType )
		{
		case ShowType.Left:
			break;
		case ShowType.Right:
			break;
		}
	}

	public enum ShowType
	{
		Left,
		Right,
	}
}
