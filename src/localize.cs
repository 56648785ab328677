/*
 * Switches UI text between English and a Localizatron language. PlayerPrefs "DefaultLang" is 1 for
 * English, the default, and 0 once another language is chosen. Each object in stringsToBeLocalized
 * uses its GameObject name as both the English text and the translation key. ApplyLanguage writes
 * either the name or Localizatron's translation of it into a UILabel, or failing that into a
 * UnityEngine.UI.Text.
 */
using UnityEngine;

public class Localize : MonoBehaviour {


    public GameObject[] stringsToBeLocalized;

    // Use this for initialization
    void Start () {
        // In English the labels keep their authored text until a language button runs; only a
        // saved non-English choice triggers a rewrite at start.
        if (PlayerPrefs.GetInt("DefaultLang", 1) == 0)
        {
            ApplyLanguage();

        }

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ChangeLang_Chin()
    {
        PlayerPrefs.SetInt("DefaultLang", 0);
        Localizatron.Instance.SetLanguage("Chinese");
        ApplyLanguage();

    }

    public void ChangeLang_Dut()
    {
        PlayerPrefs.SetInt("DefaultLang", 0);
        Localizatron.Instance.SetLanguage("Dutch");
        ApplyLanguage();

    }

    public void ChangeLang_Fren()
    {
        PlayerPrefs.SetInt("DefaultLang", 0);
        Localizatron.Instance.SetLanguage("French");
        ApplyLanguage();
    }

    public void ChangeLang_Ger()
    {
        PlayerPrefs.SetInt("DefaultLang", 0);
        Localizatron.Instance.SetLanguage("German");
        ApplyLanguage();

    }

    public void ChangeLang_Russ()
    {
        PlayerPrefs.SetInt("DefaultLang", 0);
        Localizatron.Instance.SetLanguage("Russian");
        ApplyLanguage();

    }

    public void ChangeLang_Span()
    {
        PlayerPrefs.SetInt("DefaultLang", 0);
        Localizatron.Instance.SetLanguage("Spanish");
        ApplyLanguage();

    }


    public void ChangeLang_Eng()
    {
        // English sets no Localizatron language; ApplyLanguage just writes the names back.
        PlayerPrefs.SetInt("DefaultLang", 1);
        ApplyLanguage();
    }


    public void ApplyLanguage()
    {
        int i = 0;
        if (PlayerPrefs.GetInt("DefaultLang", 1) == 1)
        {
            foreach (GameObject go in stringsToBeLocalized)
            {
                // A UILabel takes precedence when both components exist, and objects with neither
                // are skipped.
                if (go.GetComponent<UILabel>())
                {
                    go.GetComponent<UILabel>().text = go.transform.name;
                }
                else if (go.GetComponent<UnityEngine.UI.Text>())
                {
                    go.GetComponent<UnityEngine.UI.Text>().text = go.transform.name;
                }
                i++;
            }
        }
        else
        {
            foreach (GameObject go in stringsToBeLocalized)
            {
                if (go.GetComponent<UILabel>())
                {
                    // Renaming one of these GameObjects changes both its English text and the key
                    // looked up here.
                    go.GetComponent<UILabel>().text = Localizatron.Instance.Translate(go.transform.name);
                }
                else if (go.GetComponent<UnityEngine.UI.Text>())
                {
                    go.GetComponent<UnityEngine.UI.Text>().text = Localizatron.Instance.Translate(go.transform.name);
                }
                i++;
            }
        }
    }

}
