/*
 * Cycles this renderer's colour through MyMats in either direction and stores the chosen index as
 * PlayerPrefs "MyColour".
 */
using UnityEngine;

public class ShowRoomDisplay : MonoBehaviour {

    public Material[] MyMats;
    int ind;
    public int MyPrice;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void NextColour()
    {
        // Wraps forward: with 4 materials, index 3 goes to 0, and PrevColour wraps 0 to 3.
        ind = (ind + 1) % MyMats.Length;
        if (transform.name.Contains("1"))
        {
            GetComponent<Renderer>().material = MyMats[ind];
        }
        else
        {
            Material[] mats;
            // Renderer.materials returns a copy, so slot 0 is changed on the copy and then
            // assigned back. Objects whose names lack "1" keep their other material slots.
            mats = GetComponent<Renderer>().materials;
            mats[0] = MyMats[ind];
            GetComponent<Renderer>().materials = mats;
        }

        PlayerPrefs.SetInt("MyColour", ind);
    }


    public void PrevColour()
    {
        ind = ind - 1;
        if (ind < 0)
        {
            ind = MyMats.Length - 1;
        }
        if (transform.name.Contains("1"))
        {
            GetComponent<Renderer>().material = MyMats[ind];
        }
        else
        {
            Material[] mats;
            mats = GetComponent<Renderer>().materials;
            mats[0] = MyMats[ind];
            GetComponent<Renderer>().materials = mats;
        }
        PlayerPrefs.SetInt("MyColour", ind);
    }
}
