using UnityEngine;

public class MenuManager : MonoBehaviour
{

    public UILabel L;
    // Use this for initialization
    void Start()
    {
        // Item 1 of the collection is marked collected each time the menu starts.
        string PName = "InCollection" + 1;
        PlayerPrefs.SetString(PName, "Collected");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void play()
    {
        // The label is set before the load call so the text is already there while the Store scene
        // loads.
        L.text = "Loading...";
        Application.LoadLevel("Store");
    }
	
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
}
