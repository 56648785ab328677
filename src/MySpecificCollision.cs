using UnityEngine;

public class MySpecificCollision : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only logs the collision; it has no effect on the game.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        Debug.Log("idarrrr");
    }
}
