/*
 * Logs the name of each pointer event that UGUIListener raises for one assigned button, showing
 * which callbacks fire and in what order.
 */
using UnityEngine;

public class ArmorTest : MonoBehaviour
{
  public GameObject button;

  private void Start()
  {
    // Handlers are added in Start and never removed. OnButtonUpdateSelect is registered but logs
    // nothing.
    UGUIListener.Get(this.button).onClick += new UGUIListener.VoidDelegate(this.OnButtonClick);
    UGUIListener.Get(this.button).onDown += new UGUIListener.VoidDelegate(this.OnButtonDown);
    UGUIListener.Get(this.button).onEnter += new UGUIListener.VoidDelegate(this.OnButtonEnter);
    UGUIListener.Get(this.button).onExit += new UGUIListener.VoidDelegate(this.OnButtonExit);
    UGUIListener.Get(this.button).onSelect += new UGUIListener.VoidDelegate(this.OnButtonSelect);
    UGUIListener.Get(this.button).onUp += new UGUIListener.VoidDelegate(this.OnButtonUp);
    UGUIListener.Get(this.button).onUpdateSelect += new UGUIListener.VoidDelegate(this.OnButtonUpdateSelect);
  }

  private void OnButtonExit(GameObject go)
  {
    Debug.Log((object) nameof (OnButtonExit));
  }

  private void OnButtonEnter(GameObject go)
  {
    Debug.Log((object) nameof (OnButtonEnter));
  }

  private void OnButtonUp(GameObject go)
  {
    Debug.Log((object) nameof (OnButtonUp));
  }

  private void OnButtonUpdateSelect(GameObject go)
  {
  }

  private void OnButtonSelect(GameObject go)
  {
    Debug.Log((object) nameof (OnButtonSelect));
  }

  private void OnButtonDown(GameObject go)
  {
    Debug.Log((object) nameof (OnButtonDown));
  }

  private void OnButtonClick(GameObject go)
  {
    Debug.Log((object) nameof (OnButtonClick));
  }

  /// <summary>
  /// Public and not wired here; it logs its name with the given id appended, so 3 gives
  /// ButtonClicked3.
  /// </summary>
  public void ButtonClicked(int id)
  {
    Debug.Log((object) ("ButtonClicked" + (object) id));
  }
}
