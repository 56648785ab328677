/*
 * Each checkpoint object is named with its order number and shares a parent with the other
 * checkpoints. Only one checkpoint measures at a time: the one named "1" starts measuring, and
 * when an object named "Car" enters a checkpoint's trigger, every sibling stops and the
 * next-numbered sibling takes over. While it measures and the game is not paused, the checkpoint
 * compares the car's distance once per second with the closest distance seen so far and sets the
 * Way label.
 */
using UnityEngine;
/*
 * 
 * Controls when a car is going in wrong direction according to checkpoints
 * 
 */ 
public class WrongWay : MonoBehaviour {
    public static int CPCrossed = 0;
    private int MyNumber;
    public UILabel Way;
    public GameManager GM;
    private Transform ActiveCar;
    private Vector3 PrevPos;
    private Vector3 ThisPos;
    private float CheckTimer;
    /// <summary>
    /// This is the closest distance seen so far; it only ever decreases.
    /// </summary>
    private float distance;
    bool canDo;
    public float ZRot;

    public DirectionArrow DA;
	// Use this for initialization
	void Start () {
        MyNumber = int.Parse(transform.name);
        if (MyNumber == 1)
        {
            canDo = true;
            ActiveCar = GM.GetActiveCar().transform;
            PrevPos = ActiveCar.position - transform.position;
            distance = PrevPos.magnitude;
            DA.Rotate(transform);
        }
	}
    public void MeasureInitialDiatance()
    {
        canDo = true;
        ActiveCar = GM.GetActiveCar().transform;
        PrevPos = ActiveCar.position - transform.position;
        distance = PrevPos.magnitude;
        DA.Rotate(transform);
    }
    public void DontMeasureDiatance()
    {
        canDo = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Paused || !canDo) { return; }
        CheckTimer += Time.deltaTime;
        // CheckTimer accumulates frame time, so the check runs about once per second.
        if (CheckTimer > 1)
        {
            CheckTimer = 0;
            ThisPos = ActiveCar.position - transform.position;
            // Example: starting at 100, a reading of 90 shows "RightWay" and stores 90, while a
            // later reading of 95 shows "WrongWay" and keeps 90, so the car must come back under
            // 90 to show "RightWay" again.
            if (distance > ThisPos.magnitude)
            {
                Debug.Log("Moving Closer To " + MyNumber);
                distance = ThisPos.magnitude;

                Way.text = "RightWay";
            }
            else
            {
                Debug.Log("Moving Far From " + MyNumber);
                Way.text = "WrongWay";
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Car")
        {
            Debug.Log("Entered in:  " + MyNumber);
            canDo = false;
            // Every child of the parent must carry a WrongWay component, or GetComponent returns
            // null and this call throws.
            foreach (Transform t in transform.parent)
            {
                t.GetComponent<WrongWay>().DontMeasureDiatance();
            }
            // Hands measuring over to the next number; the last checkpoint has none.
            if (transform.parent.Find("" + (MyNumber + 1)) != null)
                transform.parent.Find("" + (MyNumber + 1)).GetComponent<WrongWay>().MeasureInitialDiatance();
        }
    }
}
