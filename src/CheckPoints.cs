using UnityEngine;

public class CheckPoints : MonoBehaviour {
    public GameTimer GT;
    private float CheckTimer;
    private float distance;
    private int i=0;
    private bool once = true;
	// Use this for initialization
	void Start () {
        // Every half second the child shown flips between "0" and "1".
        InvokeRepeating("change", .1f, .5f);

    }
    void change()
    {
        transform.Find("" + i).gameObject.SetActive(false);
        i = (i + 1) % 2;
        transform.Find("" + i).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {

    }
    


    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Car"&&once)
        {
            // The checkpoint's own name is its number. The sibling named number+1 is revealed only
            // while the number is below the total count.
            int number = int.Parse(transform.name);
            if (number < GT.TotalCP())
            {
                transform.parent.Find("" + (number + 1)).gameObject.SetActive(true);
            }
            // once stops a second trigger contact from adding time twice before the object is
            // disabled.
            once = false;
            GT.INCTimer();
            gameObject.SetActive(false); 
        }
    }
}
