using UnityEngine;

public class ScoreImplementation : MonoBehaviour {
bool once;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Only the first entry by an object named "Car" counts, so each trigger scores once.
    /// </summary>
    void OnTriggerEnter(Collider Col)
    {
        Debug.Log(Col.transform.name);
        if (Col.transform.name == "Car" && once == false)
        {
            Debug.Log("...");
            once = true;
            GameObject.Find("GameManager").GetComponent<GameManager>().ScoreUpdate();
        }
    }
}
