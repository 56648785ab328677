using UnityEngine;

namespace Pathfinding
{
    public class ParkingStretagy : MonoBehaviour
    {
        public GameManager GM;
        public GameObject[] Passengers;
        public RuntimeAnimatorController[] Anims;
        public GameObject[] PickingPoints;
        public GameObject[] DroppingPoints;
        int Mission = 1;
        bool Picking = true;
		// Use this for initialization
		void Start () 
        {
            // Mission 1 when none is stored, as every other reader of "Mission" defaults.
            Mission = PlayerPrefs.GetInt("Mission", 1);
            PickingPoints[Mission - 1].SetActive(true);
        }
		
		// Update is called once per frame
		void Update () 
        {
	
		}

        public void CarParked()
        {
            GM.TakeControls();
            Passengers[Mission - 1].GetComponent<Animator>().runtimeAnimatorController = Anims[1];
            // The first park finishes the pickup and shows the drop point; a later park clears the
            // drop point.
            if (Picking)
            {
                Picking = false;
                PickingPoints[Mission - 1].SetActive(false);
                DroppingPoints[Mission - 1].SetActive(true);
            }
            else
            {
                DroppingPoints[Mission - 1].SetActive(false);
            }

        }
	}
}
