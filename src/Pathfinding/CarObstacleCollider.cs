/*
 * Ends the run when the object it sits on keeps sinking or hits an object tagged "DeathCollider".
 * It reports both cases to the GameManager it finds by name at start. Every collision also plays
 * the crash clip at the main camera's position.
 */
using UnityEngine;

namespace Pathfinding
{
    public class CarObstacleCollider : MonoBehaviour
    {


        public GameManager GM;
        /// <summary>
        /// Holds last frame's local y. Starting at -111 means the first frame normally finds no
        /// drop and just records the real height.
        /// </summary>
        private float PrevY = -111;
        private float YOffset;
        private int colltimes;
        private bool alive = true; 
        public AudioClip CrashSound;
        // Use this for initialization
        void Start()
        {
            // Needs a scene object named "GameManager" that carries the component.
            GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        // Update is called once per frame
        void Update()
        {
            if (!alive || GameManager.Paused)
                return;
            {
                if (PrevY != 111)
                {
                    // Each frame with a lower local y counts one, and any other frame resets the
                    // count. More than 800 falling frames in a row ends the run once, after which
                    // alive stops all checks; the limit is in frames, so its duration depends on
                    // frame rate.
                    if (PrevY > transform.localPosition.y)
                    {
                        PrevY = transform.localPosition.y;
                        YOffset++;
                        if (YOffset > 800)
                        {
                            YOffset = 0;
                            alive = false;
                            GM.Endgame("You Crashed!");
                        }
                    }
                    else
                    {
                        YOffset = 0;
                        PrevY = transform.localPosition.y;
                    }
                }
                else
                {
                    YOffset = 0;
                    PrevY = transform.localPosition.y;
                }
        }
        }
 
        public void OnCollisionEnter(Collision Col)
        {
            AudioSource.PlayClipAtPoint(CrashSound, Camera.main.transform.position);
            if (Col.gameObject.tag == "DeathCollider")
            {
                GM.Endgame("You Crashed!");
                GM.Gear = "N";
            }
        }

    }
}
