using UnityEngine;

public class Notification : MonoBehaviour {

    public UILabel MyLabel;
    bool Move;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }
    public void MyText(string message)
    {
        this.gameObject.SetActive(true);
        MyLabel.text = message;
        // The notification hides itself one second after the latest message.
        Move = true;
        this.CancelInvoke("Disapear");
        this.Invoke("Disapear", 1f);
    }

    void Disapear()
    {
        this.gameObject.SetActive(false);
    }
}
