using UnityEngine;

public class Main : MonoBehaviour
{
    public GameObject Adds;
    public GameObject Moregame;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // More games shows only when ProVersion is exactly "OFF" and the scene is MainMenu.
        if (PlayerPrefs.GetString("ProVersion", string.Empty) == "OFF" && Application.loadedLevelName == "MainMenu")
        {
            Moregame.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Moregames()
    {
    }
}
