/*
 * A showroom screen that shows one car object from CarsToDisplay at a time and lets the player buy
 * it or upgrade it with cash kept in PlayerPrefs under "TotalCash". Ownership is a PlayerPrefs
 * string keyed "InCollection" plus the car object's name, and any non-empty value counts as owned.
 * Each change of the shown car, and each purchase, goes through setLockNText, which refreshes the
 * buttons, the price, the upgrade cost and the stat bars. Those bars are read from Utilities using
 * the car name parsed as an integer, so car object names must be numeric. NextLevel saves an owned
 * selection and loads scene 1 asynchronously while scaling a loading bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class StoreMenu : MonoBehaviour {

    /// <summary>
    /// Index into CarsToDisplay of the shown car; Start derives it from the stored "SelectedCar"
    /// name minus one, and Next and Previous wrap it around the array.
    /// </summary>
    private int ind;
    public UIButton RaceBtn;
    public UIButton BuyBtn;
    public UIButton UpgradeBtn;
    public GameObject[] CarsToDisplay;
    private GameObject ActiveCar;
    public AudioClip MainSound;
    /// <summary>
    /// Public and static, polled by Update each frame; once set, the next frame clears it and
    /// writes the key recorded by the last Buy call as owned.
    /// </summary>
    public static bool CarPurchaseSuccesfully = false;
    /// <summary>
    /// Holds the PlayerPrefs key "InCollection" plus the name of the car last passed to Buy; it is
    /// only assigned inside Buy.
    /// </summary>
    private string selectedCarForPurchase;
    public Notification Notify;

    public GameObject PriceTag;
    public UILabel Price;

    public UILabel TotalPrice;


    public TestAds myAds;

    public GameObject Loading;

    private int colourInd;

    public Transform SpeedT;
    public Transform PowT;
    public Transform WeightT;
    public Transform GripT;

    public GameObject FullyUpgraded;
    public GameObject CostOfUpgrade;
    public UILabel CostOfUpgradeT;

	void Start () {
        string nameOfBike = "InCollection1";
        // Car "1" is written as owned on every start, so the first car is always raceable.
        PlayerPrefs.SetString(nameOfBike, "Collected");
        ActiveCar = CarsToDisplay[0];
        AudioSource.PlayClipAtPoint(MainSound, Camera.main.transform.position);
        TotalPrice.text = string.Empty + PlayerPrefs.GetInt("TotalCash", 0).ToString("F0");
        // Car names are 1-based while the array is 0-based, so a stored "3" becomes index 2 and
        // the default "1" becomes index 0; the stored value must be numeric or int.Parse throws.
        ind = int.Parse(PlayerPrefs.GetString("SelectedCar", "1"));
        ind -= 1;
        CarsToDisplay[ind].transform.gameObject.SetActive(true);
        ActiveCar = CarsToDisplay[ind].gameObject;
        setLockNText();
        // An interstitial ad is requested each time the store opens.
        myAds.Interstitials();
	}
	
	// Update is called once per frame
	void Update () {
        if (CarPurchaseSuccesfully)
        {
            CarPurchaseSuccesfully = false;
            UnlockSpecificCar();
        }
    }
    //back to main menu
    public void Back()
    {
        Loading.SetActive(true);
        // Unlike NextLevel, this loads synchronously with no progress bar.
        Application.LoadLevel("MainMenu");
    }
    //return reference to active car
    public GameObject GetActiveCar()
    {
        return ActiveCar;
    }
    //watch video
    public void WatchVideo_Coins()
    {
        myAds.RewardedVideo();
    }
    public void AdsSuccess()
    {
        // A completed rewarded video adds a fixed 50 to the stored total and refreshes the label.
        GrantCash(50);
    }
    void GrantCash(int C)
    {
        int cash = PlayerPrefs.GetInt("TotalCash", 0);
        cash += C;
        PlayerPrefs.SetInt("TotalCash", cash);
        TotalPrice.text = string.Empty + PlayerPrefs.GetInt("TotalCash", 0).ToString("F0");
    }
    //buy a car
    public void Buy()
    {
        string nameOfBike = "InCollection" + ActiveCar.name;
        selectedCarForPurchase = nameOfBike;
        // Example: with 300 cash and a MyPrice of 250, the purchase goes through and 50 is stored;
        // with 200 cash only the "Less Cash" text is set.
        if (PlayerPrefs.GetInt("TotalCash", 0) >= ActiveCar.GetComponent<ShowRoomDisplay>().MyPrice)
        {
            int cash = PlayerPrefs.GetInt("TotalCash", 0);
            cash -= ActiveCar.GetComponent<ShowRoomDisplay>().MyPrice;
            PlayerPrefs.SetInt("TotalCash", cash);
            TotalPrice.text = string.Empty + PlayerPrefs.GetInt("TotalCash", 0).ToString("F0");
            // Any non-empty value marks ownership; the setLockNText call below then hides Buy and
            // shows Upgrade.
            PlayerPrefs.SetString(selectedCarForPurchase, "True");
            Notify.gameObject.SetActive(true);
            Notify.MyText("Purchased");
            int purchasedCount = PlayerPrefs.GetInt("PurchasedBikes", 0);
            purchasedCount++;
            PlayerPrefs.SetInt("PurchasedBikes", purchasedCount);
        }
        else
        {
            Notify.MyText("Less Cash");
        }
        // This runs on both branches, so the UI always matches the stored state afterwards.
        setLockNText();
    }
    //goto next scene
    public void NextLevel()
    {
        string nameOfBike = "InCollection" + ActiveCar.name;
        // Only an owned car replaces SelectedCar; for a locked car the previous selection stays,
        // but the scene still loads.
        if (PlayerPrefs.GetString(nameOfBike, string.Empty) != string.Empty)
        {
            PlayerPrefs.SetString("SelectedCar", ActiveCar.name);
        }
        Loading.SetActive(true);
        StartCoroutine(LoadThisScene(1));
    }
    //set active car unlocked purchase
    void UnlockSpecificCar()
    {
        PlayerPrefs.SetString(selectedCarForPurchase, "True");
    }
    //update locks on cars
    void setLockNText()
    {
        string nameOfBike = "InCollection" + ActiveCar.name;
        // An empty or missing key means the car is not owned.
        if (PlayerPrefs.GetString(nameOfBike, string.Empty) == string.Empty)
        {
            // This disables the button component rather than its object, so the button stays on
            // screen but cannot be clicked.
            RaceBtn.enabled = false;
            // RaceBtn needs a child named "Locked"; Find returns null otherwise and this line
            // throws.
            RaceBtn.transform.Find("Locked").gameObject.SetActive(true); 
            BuyBtn.gameObject.SetActive(true);
            UpgradeBtn.gameObject.SetActive(false);
            PriceTag.SetActive(true);
            Price.gameObject.SetActive(true);
            Price.text = string.Empty + ActiveCar.GetComponent<ShowRoomDisplay>().MyPrice;
        }
        else
        {
            RaceBtn.enabled = true;
            RaceBtn.transform.Find("Locked").gameObject.SetActive(false);
            PriceTag.SetActive(false);
            Price.gameObject.SetActive(false);
            BuyBtn.gameObject.SetActive(false);
            UpgradeBtn.gameObject.SetActive(true);
        }
        // Both calls parse ActiveCar.name as the bike number used in Utilities keys.
        CheckForUpdate();
        UpdateTs();
    }
    //goto next car
    public void Next()
    {
        CarsToDisplay[ind].gameObject.SetActive(false);
        // The modulo wraps forward: with 6 cars, index 5 moves to 0.
        ind = (ind + 1) % CarsToDisplay.Length;
        CarsToDisplay[ind].gameObject.SetActive(true);
        ActiveCar = CarsToDisplay[ind].gameObject;
        setLockNText();
    }
    //go to prev car
    public void Previous()
    {
        CarsToDisplay[ind].gameObject.SetActive(false);
        // Stepping back from index 0 wraps to the last car.
        ind = ind - 1; if (ind < 0) { ind = CarsToDisplay.Length - 1; }
        CarsToDisplay[ind].gameObject.SetActive(true);
        ActiveCar = CarsToDisplay[ind].gameObject;
        setLockNText();
    }
    //change colour of active car
    public void NextColour()
    {
        ActiveCar.GetComponent<ShowRoomDisplay>().NextColour();
    }
    public void PrevColour()
    {
        colourInd--; if (colourInd < 0) { colourInd = 3; }
        ActiveCar.GetComponent<ShowRoomDisplay>().PrevColour();
    }
    //perform upgrade
    public void Upgrade()
    {
        // The affordability check and the deduction below both use the flat Utilities.UpgradeCost.
        if (PlayerPrefs.GetInt("TotalCash", 0) < Utilities.UpgradeCost)
        {
            Notify.gameObject.SetActive(true);
            Notify.MyText("Less Cash");
            iTween.ShakeRotation(UpgradeBtn.transform.parent.gameObject,
                iTween.Hash("z", 45, "time", .5f, "amount", new Vector3(0, 0, 10)));
            return;
        }
        int number = int.Parse(ActiveCar.name);
        // With AllowedUpgrades at 4, counts 0 to 3 may upgrade; at 4 the FullyUpgraded panel
        // shakes and no cash is taken.
        if (Utilities.PerformedUpgrades(number) < Utilities.AllowedUpgrades)
        {
            int cash = PlayerPrefs.GetInt("TotalCash", 0);
            cash -= Utilities.UpgradeCost;
            PlayerPrefs.SetInt("TotalCash", cash);
            TotalPrice.text = string.Empty + PlayerPrefs.GetInt("TotalCash", 0).ToString("F0");
            Utilities.Upgrade(number);
            // This re-reads the stat bars from the values Utilities.Upgrade just changed.
            UpdateTs();
        }
        else
        {
            iTween.ShakeRotation(FullyUpgraded.transform.parent.gameObject,
                iTween.Hash("z", 45, "time", .5f, "amount", new Vector3(0, 0, 10)));
        }
    }
    //update upgrade cost UI
    void CheckForUpdate()
    {
        int number = int.Parse(ActiveCar.name);
        if (Utilities.PerformedUpgrades(number) >= Utilities.AllowedUpgrades)
        {
            FullyUpgraded.SetActive(true);
            CostOfUpgrade.SetActive(false);
        }
        else
        {
            FullyUpgraded.SetActive(false);
            CostOfUpgrade.SetActive(true);
            // Example: after 2 upgrades this shows 50 * (2 + 1) = 150.
            CostOfUpgradeT.text = string.Empty + Utilities.CostOfNextUpgrade(number);
        }
    }
    //update progress bars based on upgrades
    void UpdateTs()
    {
        int number = int.Parse(ActiveCar.name);
        // Each stat is a 0 to 1 value used directly as the bar's x scale, so a stat of 0.3 draws
        // the bar at 30% of its full length.
        SpeedT.transform.localScale = new Vector3(Utilities.SpeedOf(number), 1, 0);
        PowT.transform.localScale = new Vector3(Utilities.PowOf(number), 1, 0);
        WeightT.transform.localScale = new Vector3(Utilities.WeiOf(number), 1, 0);
        GripT.transform.localScale = new Vector3(Utilities.GripOf(number), 1, 0);
    }
    public GameObject LoadingBar;
    IEnumerator LoadThisScene(int scenenumber)
    {
        async = SceneManager.LoadSceneAsync(scenenumber);
        while (!async.isDone)
        {
            // async.progress is a fraction that drives the bar's width; yield null waits one frame
            // between updates.
            LoadingBar.transform.localScale = new Vector3(async.progress, 1, 1);
            yield return null;
        }
    }
    private AsyncOperation async;

	public void RemoveAds(){
	}
	public void BuyCoins_1(){
	}
	public void BuyCoins_2(){
	}
	public void BuyCoins_3(){
	}

}
