using UnityEngine;

public class BikeControl : MonoBehaviour {

    /// <summary>
    /// GameManager.SetActiveCar hands the chosen bike its upgraded stats; each is kept here.
    /// </summary>
    public float SpeedFactor;
    public float BikeSpeed;
    public float ShiftSpeed;
    public float BrakePower;
    public float Grip;

    public void MySpeedFactor(float Factor)
    {
        SpeedFactor = Factor;
    }
    public void UpgradeBikeSpeed(float Speed)
    {
        BikeSpeed = Speed;
    }
    public void UpgradeShiftSpeed(float Speed)
    {
        ShiftSpeed = Speed;
    }
    public void UpgradeBrakePower(float Power)
    {
        BrakePower = Power;
    }
    public void UpgradeGrip(float G)
    {
        Grip = G;
    }
}
