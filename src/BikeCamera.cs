using UnityEngine;

public class BikeCamera : MonoBehaviour {

    /// <summary>
    /// GameManager.SetActiveCar hands the camera the chosen bike's power as its brake offset.
    /// </summary>
    public float Offset;

    public void BrakeOffset(float O)
    {
        Offset = O;
    }
}
