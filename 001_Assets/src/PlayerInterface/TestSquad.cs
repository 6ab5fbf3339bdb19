/*
 * A test component that registers itself with MenuManager under SystemType.Squad in Start, reads
 * the entry back and logs its testValue, then unregisters in OnDestroy.
 */
using UnityEngine;

public class TestSquad : MonoBehaviour, ICompManagerRegister {
    public int testValue = 111;
    public void RegistComp()
    {
        MenuManager.ComponentRegister(MenuManager.SystemType.Squad, this);
    }

    public void UnRegistComp()
    {
        MenuManager.ComponentUnRegister(MenuManager.SystemType.Squad, this);
    }

	// Use this for initialization
	void Start () {
        RegistComp();
        Debug.LogWarning("regist success");
        // If another Squad component was registered first, ComponentRegister refuses this one, and
        // this lookup returns the earlier component.
        Object temp = MenuManager.GetCompBySystemType(MenuManager.SystemType.Squad);
        if(temp != null)
        {
            TestSquad squad = temp as TestSquad;
            Debug.LogWarning("the component test value = "+ squad.testValue);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnDestroy()
    {
        UnRegistComp();
        Debug.LogWarning("unregist success");
    }
}
