/*
 * Drives a smoke particle effect and, once SetBox has run, a separate trigger BoxCollider object
 * that FixedUpdate keeps fitted to the particles' rendered bounds, on a layer chosen by whether
 * the ship shares the local player's team.
 */
using UnityEngine;

public class PullSmoke : MonoBehaviour {

 
    public ParticleSystem Partical;
    Renderer Render;

    BoxCollider box;
    bool IsFlow;

    Vector3 Vecdel = new Vector3(10, 0, 10);
    // Use this for initialization
    void Start () {

        Render = Partical.GetComponentInChildren<Renderer>();
        if (Render!=null)
        {
            Render.material.renderQueue = 3005;
        }
	}
	
	void FixedUpdate () {
        if (IsFlow)
        {
            box.transform.position = transform.position;
            box.center = Render.bounds.center - transform.position;
            // Shrinks the box by 10 on x and z only: rendered bounds of 50 by 8 by 40 give a box
            // of 40 by 8 by 30.
            box.size = Render.bounds.size - Vecdel;
        }
    }

    private void OnDestroy()
    {
        if (box!=null)
        {
            DestroyImmediate(box.gameObject);
        }
    }

    public void SetBox(Wars_ShipLocalValue Ship)
    {
        
        if (box==null)
        {
            IsFlow = true;
            GameObject GO = new GameObject();
            GO.name = "BoxColliderSmole";
           
            if (Ship.playerTeam == NFLSceneManager.player.playerTeam)
            {
                GO.layer = LayerMask.NameToLayer("PullSmokeTeam");
            }
            else
            {
                GO.layer = LayerMask.NameToLayer("PullSmokeEnimy");
            }
            box = GO.AddComponent<BoxCollider>();
            box.isTrigger = true;
        }
    }
}
