/*
 * Flies the camera along the active level's checkpoints as a preview. From the mission's start
 * point it moves at 20 units per second toward each MyCheckPoints entry in turn, looking at it.
 * After the last checkpoint it jumps back to the start and loops.
 */
using UnityEngine;

public class IntroCamera : MonoBehaviour {

    public Transform Center;
    public MissionHandler MH;
    public GameTimer GT;

    float step;
    Vector3 MyTarget;
    int indexCP;
    bool AnimStart;

    bool GoForward = true;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
        if (MH.ActiveLevel == null)
        {
            return;
        }
        // Center differs from the mission start only after the mission changes, so this restarts
        // the tour from the first checkpoint of the new level.
        if (Center.transform.position != MH.PlayerPositions[MH.CurrentMission-1])
        {
            indexCP = 0;
            MyTarget = MH.ActiveLevel.GetComponent<MyCheckPoints>().myCheckPoints[indexCP++].position;
            Center.transform.position = MH.PlayerPositions[MH.CurrentMission - 1];
            Center.transform.localEulerAngles = MH.PlayerRotations[MH.CurrentMission - 1];

            transform.position = Center.position;
            transform.localEulerAngles = new Vector3(35, Center.transform.localEulerAngles.y, 0);
            GoForward = true;
        }

        // Exact equality works because Vector3.MoveTowards lands exactly on the target once it is
        // within one step.
        if (transform.position == MyTarget)
        {
            if (indexCP < MH.ActiveLevel.GetComponent<MyCheckPoints>().myCheckPoints.Length)
            {
                MyTarget = MH.ActiveLevel.GetComponent<MyCheckPoints>().myCheckPoints[indexCP++].position;
            }
            else
            {
                indexCP = 0;
                transform.position = Center.position;
                transform.localEulerAngles = new Vector3(35, Center.transform.localEulerAngles.y, 0);
                MyTarget = MH.ActiveLevel.GetComponent<MyCheckPoints>().myCheckPoints[indexCP++].position;
            }
        }

        step = 20 * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, MyTarget, step);
        transform.LookAt(MyTarget);
    }

    public void startCamAnim()
    {
        AnimStart = true;
        // Places the camera 20 units above the mission start. Center already matches, so Update
        // keeps its current target instead of resetting.
        Center.transform.position = MH.PlayerPositions[MH.CurrentMission - 1];
        Center.transform.eulerAngles = MH.PlayerRotations[MH.CurrentMission - 1];
        transform.position = new Vector3(Center.position.x, Center.position.y + 20, Center.position.z);
        transform.eulerAngles = new Vector3(35, Center.transform.eulerAngles.y, 0);
    }

    public void EndCamAnim()
    {
        AnimStart = false;
    }
}
