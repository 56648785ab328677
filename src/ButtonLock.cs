/*
 * Decides at start whether this mission button stays locked. It compares the button's own name and
 * its parent's name with progress counters saved in PlayerPrefs. Unlocking hides the child "Lock"
 * object and enables the UIButton.
 */
using UnityEngine;

public class ButtonLock : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Any saved "Levels" above 1 unlocks the button whatever its name; the default of 1 leaves
        // it locked on a fresh save.
        if (PlayerPrefs.GetInt("Levels", 1) > 1) {
            UnLock();
        }
        if(transform.parent.name== "Missions1")
        {
            // A button named N unlocks when the counter exceeds N-1. For example, a counter of 3
            // unlocks "2" and "3" but not "4".
            if (transform.name == "2" && PlayerPrefs.GetInt("Levels1Missions", 1) > 1)
            {
                UnLock();
            }
            if (transform.name == "3" && PlayerPrefs.GetInt("Levels1Missions", 1) > 2)
            {
                UnLock();
            }
            if (transform.name == "4" && PlayerPrefs.GetInt("Levels1Missions", 1) > 3)
            {
                UnLock();
            }
            if (transform.name == "5" && PlayerPrefs.GetInt("Levels1Missions", 1) > 4)
            {
                UnLock();
            }
        }
        else
        {
            // Any parent not named "Missions1" reads "Levels2Missions" instead.
            if (transform.name == "2" && PlayerPrefs.GetInt("Levels2Missions", 1) > 1)
            {
                UnLock();
            }
            if (transform.name == "3" && PlayerPrefs.GetInt("Levels2Missions", 1) > 2)
            {
                UnLock();
            }
            if (transform.name == "4" && PlayerPrefs.GetInt("Levels2Missions", 1) > 3)
            {
                UnLock();
            }
            if (transform.name == "5" && PlayerPrefs.GetInt("Levels2Missions", 1) > 4)
            {
                UnLock();
            }
        }
    }

    void UnLock()
    {
        // Needs a direct child named "Lock".
        transform.Find("Lock").gameObject.SetActive(false);
        transform.GetComponent<UIButton>().enabled = true;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
