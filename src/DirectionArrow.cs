using UnityEngine;

public class DirectionArrow : MonoBehaviour {
    Transform MyTarget;
    public GameObject AC;
    private Vector3 targetPoint;
    private Quaternion targetRotation;
    private Quaternion _lookRotation;
    private Vector3 _direction;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        if (GameManager.Paused)
            return;
        transform.parent.localPosition = new Vector3(AC.transform.position.x, AC.transform.position.y + 2, AC.transform.position.z);
        // MyTarget must be set through Rotate before the first unpaused frame.
        _direction = (MyTarget.position - transform.position).normalized;
        _lookRotation = Quaternion.Euler(new Vector3(270, Quaternion.LookRotation(_direction).eulerAngles.y + 60, 0));
       transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime*20);
        // Forcing x to 270 lays the arrow flat. Its yaw eases to the target's yaw plus 60.
        transform.localEulerAngles = new Vector3(270, transform.localEulerAngles.y, 0);

    }
    public void Rotate(Transform Target)
    {
        MyTarget = Target;
    }
}
