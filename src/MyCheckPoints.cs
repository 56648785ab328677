using UnityEngine;

public class MyCheckPoints : MonoBehaviour {


    /// <summary>
    /// The intro camera visits these points in order, starting at index 0.
    /// </summary>
    public Transform[] myCheckPoints;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
