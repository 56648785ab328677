using UnityEngine;

public class ParkingCollider : MonoBehaviour {
    public GameManager GM;
    // Use this for initialization
    void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This runs on every physics step while the player stays inside, so CarParked is called over
    /// and over.
    /// </summary>
    public void OnTriggerStay(Collider Col)
    {
        Debug.Log("Trigger stay" + Col.gameObject.tag);
        if (Col.gameObject.tag == "Player")
        {
            Debug.Log("Trigger stay");
            GM.CarParked();
        }


    }

}
