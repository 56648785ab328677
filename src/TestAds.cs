/*
 * Sets up ads for a Unity scene. On Awake it gives consent and initializes the Advertisements
 * singleton. Its public methods set consent or show interstitial and rewarded ads, and the
 * callbacks they pass decide what happens after an ad closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestAds : MonoBehaviour
{
    void Awake()
    {
        // Consent is already set to true when Initialize runs; Yes and No can change it later.
        Advertisements.Instance.SetUserConsent(true);
		Advertisements.Instance.Initialize ();
    }

    private bool showDetails = false;

    /// <summary>
    /// Screen.width and Screen.height are ints, so the division drops the fraction before the
    /// result becomes a float: 1080 / 13 gives 83.
    /// </summary>
    private float buttonWidth = Screen.width/4;
    private float buttonHeight = Screen.height/13;
    private int nrOfButtons = 4;

    private bool bottom = true;

    public void Yes()
    {
        Advertisements.Instance.SetUserConsent(true);
    }

	public void No()
	{
		Advertisements.Instance.SetUserConsent(false);
	}

    public void Interstitials()
    {
        Advertisements.Instance.ShowInterstitial(InterstitialClosed);
    }

    public void RewardedVideo()
    {
        Debug.Log("Vid_____");

        // Only an available video is shown, and only then is CompleteMethod passed as its
        // callback.
        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
        }
        else
        {
            Debug.Log("Vid not available");
        }
    }

	void OnGUI()
	{
	}

    void InterstitialClosed(string advertiser)
    {
        // Closing an interstitial only logs, and only when the singleton's debug flag is set.
        if (Advertisements.Instance.debug)
        {
            Debug.Log("Interstitial closed from: " + advertiser + " -> Resume Game ");
        }
    }

    void CompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);

        // Only a completed video gives the reward; a skipped one just leaves the log line above.
        if (completed) // Full Video was completed
        {
			// A StoreMenu on the StoreManager object takes the reward; where there is none, as in a
			// mission scene, the GameManager gets it.
			if(GameObject.Find ("StoreManager") && GameObject.Find ("StoreManager").GetComponent<StoreMenu>()) {
				GameObject.Find ("StoreManager").GetComponent<StoreMenu> ().AdsSuccess ();
			} else {
				GameObject.Find ("GameManager").GetComponent<GameManager> ().AdsSuccess ();
			}
        }
    }
}
