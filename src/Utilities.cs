/*
 * Static helpers that store per-bike stats in PlayerPrefs under keys made of a stat name and the
 * bike number, such as "Speed_3" for bike 3, for bikes 1 to 6. DefaultVals seeds every bike's
 * values the first time any of the stored-value methods runs. Upgrade raises a bike's stored speed
 * and power and lowers its weight; these are 0 to 1 values used as display bars. The Real and
 * Upgraded methods instead return gameplay values from fixed per-bike bases plus a fixed step per
 * performed upgrade, and return 0 for numbers outside 1 to 6.
 */
using UnityEngine;
/*
 * 
 * Manages Bike upgrades etc...
 * 
 * 
 */ 
public class Utilities : MonoBehaviour {

    #region Element Initializers
    public static float Speed_1;
    public static float Speed_2;
    public static float Speed_3;
    public static float Speed_4;

    public static float Power_1;
    public static float Power_2;
    public static float Power_3;
    public static float Power_4;

    public static float Weight_1;
    public static float Weight_2;
    public static float Weight_3;
    public static float Weight_4;
    #endregion

    // Use this for initialization
    void Start () {
	
	}
    //check for values, set defaults if they are missing
    public static void DefaultVals()
    {
        // Only "Speed_1" is checked, so seeding is all or nothing; if that key exists, none of the
        // other keys are checked or written.
        if (PlayerPrefs.HasKey("Speed_1")) { return; }
        #region default values for bikes
        PlayerPrefs.SetFloat("Speed_1", .2f);
        PlayerPrefs.SetFloat("Power_1", .1f);
        PlayerPrefs.SetFloat("Weight_1", .9f);
        PlayerPrefs.SetFloat("Grip_1", .25f);

        PlayerPrefs.SetFloat("Speed_2", .25f);
        PlayerPrefs.SetFloat("Power_2", .20f);
        PlayerPrefs.SetFloat("Weight_2", .80f);
        PlayerPrefs.SetFloat("Grip_2", .50f);

        PlayerPrefs.SetFloat("Speed_3", .35f);
        PlayerPrefs.SetFloat("Power_3", .30f);
        PlayerPrefs.SetFloat("Weight_3", .65f);
        PlayerPrefs.SetFloat("Grip_3", .65f);

        PlayerPrefs.SetFloat("Speed_4", .40f);
        PlayerPrefs.SetFloat("Power_4", .35f);
        PlayerPrefs.SetFloat("Weight_4", .55f);
        PlayerPrefs.SetFloat("Grip_4", .70f);

        PlayerPrefs.SetFloat("Speed_5", .45f);
        PlayerPrefs.SetFloat("Power_5", .40f);
        PlayerPrefs.SetFloat("Weight_5", .5f);
        PlayerPrefs.SetFloat("Grip_5", .75f);

        PlayerPrefs.SetFloat("Speed_6", .6f);
        PlayerPrefs.SetFloat("Power_6", .50f);
        PlayerPrefs.SetFloat("Weight_6", .45f);
        PlayerPrefs.SetFloat("Grip_6", .9f);

        PlayerPrefs.SetFloat("Upgrades_1", 0);
        PlayerPrefs.SetFloat("Upgrades_2", 0);
        PlayerPrefs.SetFloat("Upgrades_3", 0);
        PlayerPrefs.SetFloat("Upgrades_4", 0);
        PlayerPrefs.SetFloat("Upgrades_5", 0);
        PlayerPrefs.SetFloat("Upgrades_6", 0);
        #endregion
    }
	// Update is called once per frame
	void Update () {
	
	}
    #region upgradation methods
    /// <summary>
    /// AllowedUpgrades caps the upgrade count per bike; UpgradeCost is the flat price per upgrade
    /// and the base step of CostOfNextUpgrade.
    /// </summary>
    public static int AllowedUpgrades = 4;
    public static int UpgradeCost = 50;
    public static int PerformedUpgrades(int BikeNumber)
    {
        DefaultVals();
        // A missing key reads as 0 upgrades.
        return PlayerPrefs.GetInt("Upgrades_"+BikeNumber, 0);
    }
    /// <summary>
    /// This does not check AllowedUpgrades; StoreMenu.Upgrade checks the count before calling. Grip
    /// is never changed here.
    /// </summary>
    public static void Upgrade(int BikeNumber)
    {
        DefaultVals();
        int upgrades = PlayerPrefs.GetInt("Upgrades_" + BikeNumber, 0);
        upgrades++;
        PlayerPrefs.SetInt("Upgrades_" + BikeNumber, upgrades);
        // Example for bike 1 from defaults: speed 0.2 becomes 0.3, power 0.1 becomes 0.15, and
        // weight 0.9 becomes 0.78; after four upgrades the values are 0.6, 0.3 and 0.42.
        float speed = PlayerPrefs.GetFloat("Speed_" + BikeNumber);
        speed += .1f;
        if (speed > 1) { speed = 1; }
        PlayerPrefs.SetFloat("Speed_" + BikeNumber, speed);

        // The fallbacks 0.1 and 0.9 here apply only when a key is missing.
        float power = PlayerPrefs.GetFloat("Power_" + BikeNumber, .1f);
        power += .05f;
        if (power > 1) { power = 1; }
        PlayerPrefs.SetFloat("Power_" + BikeNumber, power);


        float weight = PlayerPrefs.GetFloat("Weight_" + BikeNumber, .9f);
        weight -= .12f;
        // Weight is floored at 0.1. Example for bike 6: 0.45, then 0.33, then 0.21, then 0.09,
        // which is raised to 0.1.
        if (weight < .1f) { weight = .1f; }
        PlayerPrefs.SetFloat("Weight_" + BikeNumber, weight);
    }

    public static float SpeedOf(int BikeNumber)
    {
        DefaultVals();
        return PlayerPrefs.GetFloat("Speed_" + BikeNumber);
    }
    public static float PowOf(int BikeNumber)
    {
        DefaultVals();
        return PlayerPrefs.GetFloat("Power_" + BikeNumber);
    }
    public static float WeiOf(int BikeNumber)
    {
        DefaultVals();
        return PlayerPrefs.GetFloat("Weight_" + BikeNumber);
    }
    public static float GripOf(int BikeNumber)
    {
        DefaultVals();
        return PlayerPrefs.GetFloat("Grip_" + BikeNumber);
    }
    public static int CostOfNextUpgrade(int BikeNumber)
    {
        DefaultVals();
        int up = PerformedUpgrades(BikeNumber);
        // The cost grows linearly with the count: 0 upgrades cost 50, 1 costs 100, and 3 cost 200.
        return Utilities.UpgradeCost*(up+1);
    }
    #endregion

    #region Get physics values based on upgrades
    public static float RealSpeedOf(int BikeNumber)
    {
        float sp = 0;
        // Each upgrade adds 0.2; bike 3 with 2 upgrades returns 3.1 + 0.4 = 3.5.
        float upgrad = .2f * PerformedUpgrades(BikeNumber);
        switch (BikeNumber)
        {
            case 1:
                sp = 2.7f + upgrad; break;
            case 2:
                sp = 2.9f + upgrad; break;
            case 3:
                sp = 3.1f + upgrad; break;
            case 4:
                sp = 3.4f + upgrad; break;
            case 5:
                sp = 3.7f + upgrad; break;
            case 6:
                sp = 4.0f + upgrad; break;
            // Numbers outside 1 to 6 fall through and return 0.
            default:
                break;
        }
        return sp;
    }
    public static float RealPowOf(int BikeNumber)
    {
        float pow = 0;
        // Each upgrade adds 0.05; bike 1 with 4 upgrades returns 0.4 + 0.2 = 0.6.
        float upgrad = .05f * PerformedUpgrades(BikeNumber);
        switch (BikeNumber)
        {
            case 1:
                pow = .4f + upgrad; break;
            case 2:
                pow = .5f + upgrad; break;
            case 3:
                pow = .6f + upgrad; break;
            case 4:
                pow = .7f + upgrad; break;
            case 5:
                pow = .8f + upgrad; break;
            case 6:
                pow = .8f + upgrad; break;
            default:
                break;
        }
        return pow;
    }
    public static float UpgradedBikePower(int BikeNumber)
    {
        // Each upgrade adds 3; bike 2 with 4 upgrades returns 125 + 12 = 137.
        float upgrad = 3 * PerformedUpgrades(BikeNumber);
        float bpower = 0;
        switch (BikeNumber)
        {
            case 1:
                bpower = 120 + upgrad; break;
            case 2:
                bpower = 125 + upgrad; break;
            case 3:
                bpower = 130 + upgrad; break;
            case 4:
                bpower = 135 + upgrad; break;
            case 5:
                bpower = 135 + upgrad; break;
            case 6:
                bpower = 135 + upgrad; break;
            default:
                break;
        }
        return bpower;
    }
    public static float UpgradedShiftPower(int BikeNumber)
    {
        // Each upgrade adds 3; bike 6 with 4 upgrades returns 350 + 12 = 362.
        float upgrad = 3 * PerformedUpgrades(BikeNumber);
        float bpower = 0;
        switch (BikeNumber)
        {
            case 1:
                bpower = 200 + upgrad; break;
            case 2:
                bpower = 230 + upgrad; break;
            case 3:
                bpower = 270 + upgrad; break;
            case 4:
                bpower = 300 + upgrad; break;
            case 5:
                bpower = 320 + upgrad; break;
            case 6:
                bpower = 350 + upgrad; break;
            default:
                break;
        }
        return bpower;
    }
    public static float UpgradedBrakePower(int BikeNumber)
    {
        // Each upgrade adds 400; bike 1 with 4 upgrades returns 8000 + 1600 = 9600.
        float upgrad = 400 * PerformedUpgrades(BikeNumber);
        float bpower = 0;
        switch (BikeNumber)
        {
            case 1:
                bpower = 8000 + upgrad; break;
            case 2:
                bpower = 8500 + upgrad; break;
            case 3:
                bpower = 9000 + upgrad; break;
            case 4:
                bpower = 9200 + upgrad; break;
            case 5:
                bpower = 9400 + upgrad; break;
            case 6:
                bpower = 9500 + upgrad; break;
            default:
                break;
        }
        return bpower;
    }
    public static float RealGripOf(int BikeNumber)
    {
        // Grip is a fixed value per bike and ignores upgrades.
        float grip = 0;
        switch (BikeNumber)
        {
            case 1:
                grip =  3f ; break;
            case 2:
                grip =  3.3f ; break;
            case 3:
                grip =  3.7f ; break;
            case 4:
                grip =  4f ; break;
            case 5:
                grip =  4f ; break;
            case 6:
                grip =  4f ; break;
            default:
                break;
        }
        return grip;
    }
    #endregion
}
