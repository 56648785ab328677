using UnityEngine;

public class RanAwayCollider : MonoBehaviour {
    public GameManager GM;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision Coll)
    {
        // Any object whose root name contains "Enemy" ends the mission.
        if (Coll.transform.root.name.Contains("Enemy"))
        {
            Debug.Log("MissionFail");
            GM.Endgame("Criminal Has ran away");
        }
    }
}
