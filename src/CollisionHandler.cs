/*
 * Ends the run through GameManager when this body hits a passenger, or on its tenth collision with
 * anything not tagged "Road".
 */
using UnityEngine;

public class CollisionHandler : MonoBehaviour {
    public GameManager GM;
    private bool once = true;
    /// <summary>
    /// Drops by one per non-road collision; the end fires only on the step from 1 to 0.
    /// </summary>
    private int hit = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision Coll)
    {
        Debug.Log("hit: "+Coll.transform.name);
        if (Coll.transform.tag == "Passenger")
        {
            GM.Endgame("Civilian Casuality");
            // The passenger object is removed four seconds after the hit.
            Destroy(Coll.gameObject,4);
        }
        else if(Coll.transform.tag != "Road")
        {
            hit--;
            if(hit==0)
            GM.Endgame("Car Crashed");
        }
    }
    void OnCollisionExit(Collision Coll)
    {
        if (Coll.transform.root.name.Contains("Enemy"))
        {
            once = true;
        }
    }
}
