/*
 * Plays the game's sound cues. Countdown and win/lose clips are fired once at the main camera's
 * position, while the engine clip plays on this object's AudioSource.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{

    public AudioClip GameLose, GameWin, Three, Two, One, Go, EngineSound;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 3, 2 and 1 pick their own clips, and any other value plays Go. Nothing plays when
    /// PlayerPrefs "Sound" holds anything but 1, which is the default.
    /// </summary>
    public void Play_Go(int g)
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            if (g == 3)
            {
                AudioSource.PlayClipAtPoint(Three, Camera.main.transform.position);
            }
            else if (g == 2)
            {
                AudioSource.PlayClipAtPoint(Two, Camera.main.transform.position);
            }
            else if (g == 1)
            {
                AudioSource.PlayClipAtPoint(One, Camera.main.transform.position);
            }
            else
            {
                AudioSource.PlayClipAtPoint(Go, Camera.main.transform.position);
            }
        }
    }

    public void StopAllAudios()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.clip = null;
    }

    public void Play_Engine()
    {
        // Replaces whatever clip the AudioSource held, including the null left by StopAllAudios.
        GetComponent<AudioSource>().clip = EngineSound;
        GetComponent<AudioSource>().Play();
    }
    public void Play_GameWin()
    {
        AudioSource.PlayClipAtPoint(GameWin, Camera.main.transform.position);

    }
    public void Play_GameLose()
    {
        AudioSource.PlayClipAtPoint(GameLose, Camera.main.transform.position);
    }
}
