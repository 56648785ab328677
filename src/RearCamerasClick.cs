/*
 * Toggles the UITexture of every direct child on each click, starting from shown, and TurnON
 * forces them all back on. Each child needs a UITexture.
 */
using UnityEngine;

public class RearCamerasClick : MonoBehaviour 
{
    bool Activate =  true;

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnClick()
    {
        Activate = !Activate;
        foreach (Transform child in transform)
        {
            child.GetComponent<UITexture>().enabled = Activate;
        }
    }

    public void TurnON()
    {
        Activate = true;
        foreach (Transform child in transform)
        {
            child.GetComponent<UITexture>().enabled = Activate;
        }
    }

}
