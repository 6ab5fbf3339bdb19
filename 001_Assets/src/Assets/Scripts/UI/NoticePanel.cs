/*
 * Hides the notice by turning off its own GameObject when either the mask or the button is
 * clicked; both handlers are attached in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticePanel : BaseUIClass 
{
    public GameObject Mask;
    public GameObject Button;

    void Start () {
	
	}
	
	void Update () {
	
	}

    void Awake()
    {
        AddDelegate();
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    private void AddDelegate()
    {
        UGUIListener.Get(Mask).onClick = onCloseEvent;
        UGUIListener.Get(Button).onClick = onCloseEvent;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(Mask).onClick = null;
        UGUIListener.Get(Button).onClick = null;
    }

    private void onCloseEvent(GameObject ob)
    {
        // The object is deactivated rather than destroyed, so the listeners stay attached and the
        // notice works again once it is reactivated.
        this.gameObject.SetActive(false);
    }

    public override void SetVisible(bool isVisible)
    {
    }
}
