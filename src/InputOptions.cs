/*
 * Manages the control-scheme screen. The player picks steer, tilt or buttons, stored as
 * PlayerPrefs "INPUT" 1, 2 or 3 together with "InputSet" = 1. Each choice shows the matching one
 * of three Offs objects and moves HudElements[9] to x = -490 for tilt, or 321.3 otherwise. Start
 * skips this screen once InputSet is 1, OpenInputControls reopens it from a paused game, and
 * Cancel closes it, reapplying the stored layout through StartGameNow when it was opened from
 * pause.
 */
using UnityEngine;

public class InputOptions : MonoBehaviour
{
    public UISlider SL;
    public UIToggle UseG;
    /// <summary>
    /// Set only by OpenInputControls. It tells Cancel to resume the game instead of just revealing
    /// the HUD.
    /// </summary>
    bool fromPause;

    public GameObject HUD;
    public GameObject[] Navigators;
    public GameObject NoGear;
    public GameObject RaceBtn;
    public GameObject BrakeBtn;
    public GameObject Controls;
    public GameObject Challenges;

    public GameObject[] Offs;
    public GameManager GM;
    public GameTimer GT;

    // Use this for initialization
    void Start()
    {
        SL.value = PlayerPrefs.GetFloat("Intensity", 1.0f);
        // InputSet stays 0 until one of the InputOption_ methods runs, so a first launch opens
        // Controls. After that the HUD shows directly, and the brake button follows "Gear", which
        // defaults to on.
        if (PlayerPrefs.GetInt("InputSet", 0) == 1)
        {
            HUD.SetActive(true);
            Controls.SetActive(false);
            if (PlayerPrefs.GetInt("Gear", 1) == 1)
            {
                UseG.value = true;
                BrakeBtn.SetActive(true);
            }
            else
            {
                UseG.value = false;
                BrakeBtn.SetActive(false);
            }
        }
        else
        {
            Controls.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeIntensity()
    {
        PlayerPrefs.SetFloat("Intensity", SL.value);
    }

    public void O()
    {
        PlayerPrefs.SetInt("Challenge", 0);
        Challenges.SetActive(false);
        Controls.SetActive(true);
    }
    public void OpenInputControls()// Use for General Settigns
    {
        fromPause = true;
        GM.EnableDisable(false);
        Controls.SetActive(true);
    }

    public void Challenges_Solo()
    {
        // Solo stores "Challenge" 1 and hides enemies, while O stores 0 and leaves them. Both then
        // move on to the Controls screen.
        PlayerPrefs.SetInt("Challenge", 1);
        GM.HideEnemies();
        Challenges.SetActive(false);
        Controls.SetActive(true);
    }

    public void InputOption_steer()
    {
        PlayerPrefs.SetInt("INPUT", 1);
        PlayerPrefs.SetInt("InputSet", 1);

        Offs[0].SetActive(true);
        Offs[1].SetActive(false);
        Offs[2].SetActive(false);
        // Offs indexes 0, 1 and 2 belong to steer, tilt and buttons. These methods leave
        // Navigators and the gear buttons alone; StartGameNow sets those.
        GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1.0f);
        
    }
    public void InputOption_buttons()
    {
        PlayerPrefs.SetInt("INPUT", 3);
        PlayerPrefs.SetInt("InputSet", 1);
        Offs[0].SetActive(false);
        Offs[1].SetActive(false);
        Offs[2].SetActive(true);
    
        GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1.0f);
   }
    public void InputOption_Tilt()
    {
        PlayerPrefs.SetInt("INPUT", 2);
        PlayerPrefs.SetInt("InputSet", 1);
        Offs[0].SetActive(false);
        Offs[1].SetActive(true);
        Offs[2].SetActive(false);
        GM.HudElements[9].transform.localPosition = new Vector3(-490f, GM.HudElements[9].transform.localPosition.y, 1.0f);
    }

    public void Cancel()
    {
        if (fromPause)
        {
            fromPause = false;
            GM.ResumeGame();
            Controls.SetActive(false);
            StartGameNow();
            return;
        }
        Controls.SetActive(false);
        HUD.SetActive(true);

    }
    public void StartGameNow()
    {
        // An unset "INPUT" counts as steer. Any value other than 1 or 2 falls through to the
        // buttons layout, the only one that shows the Navigators.
        if (PlayerPrefs.GetInt("INPUT", 1) == 1)// steer
        {
            for (int i = 0; i < Navigators.Length; i++)
            {
                Navigators[i].SetActive(false);
            }
            Offs[0].SetActive(true);
            Offs[1].SetActive(false);
            Offs[2].SetActive(false);
            GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1.0f);
        }
        else if (PlayerPrefs.GetInt("INPUT", 1) == 2)// tilt
        {
            for (int i = 0; i < Navigators.Length; i++)
            {
                Navigators[i].SetActive(false);
            }
            Offs[0].SetActive(false);
            Offs[1].SetActive(true);
            Offs[2].SetActive(false);
            GM.HudElements[9].transform.localPosition = new Vector3(-490f, GM.HudElements[9].transform.localPosition.y, 1.0f);
        }
        else//buttons
        {
            for (int i = 0; i < Navigators.Length; i++)
            {
                Navigators[i].SetActive(true);
            }
            Offs[0].SetActive(false);
            Offs[1].SetActive(false);
            Offs[2].SetActive(true);
            GM.HudElements[9].transform.localPosition = new Vector3(321.3f, GM.HudElements[9].transform.localPosition.y, 1.0f);
        }

        // Gear on, the default, shows RaceBtn; gear off shows NoGear instead.
        if (PlayerPrefs.GetInt("Gear", 1) == 1)
        {
            NoGear.SetActive(false);
            RaceBtn.SetActive(true);
        }
        else
        {
            NoGear.SetActive(true);
            RaceBtn.SetActive(false);
        }
    }
}
