/*
 * Keeps one loaded table of translated strings, persistent across scenes, plus the normal and
 * chinois font assets. GoWhenReady picks a language code: the stored one, or one mapped from the
 * system language on first run. LoadLocalizedText then fills the dictionary from the matching JSON
 * resource and sets isReady, which other scripts wait on. GetLocalizedValue and check also switch
 * TextMeshPro fonts depending on whether the text contains CJK ideographs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class LocalizationManager : MonoBehaviour {

    public static LocalizationManager instance;

    /// <summary>
    /// The newest instance wins: an existing instance on another object has its GameObject
    /// destroyed and is replaced, and the survivor persists across scene loads.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(instance.gameObject);
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    private Dictionary<string, string> localizedText;
    private string missingTextString = "Localized text not found";
    public bool isReady;



    // Use this for initialization
    void Start()
    {
        StartCoroutine(GoWhenReady());
    }

    /// <summary>
    /// The "aaa" default means no language has been stored yet. Only then is the system language
    /// mapped, with Simplified Chinese stored as "ma" and every unlisted language falling back to
    /// "en".
    /// </summary>
    public IEnumerator GoWhenReady()
    {
        if (PlayerPrefs.GetString("Lang", "aaa") == "aaa")
        {
            SystemLanguage sl = Application.systemLanguage;
            switch (sl)
            {
                case SystemLanguage.French:
                    {
                        PlayerPrefs.SetString("Lang", "fr");
                        break;
                    }
                case SystemLanguage.English:
                    {
                        PlayerPrefs.SetString("Lang", "en");
                        break;
                    }
                case SystemLanguage.Portuguese:
                    {
                        PlayerPrefs.SetString("Lang", "pt");
                        break;
                    }
                case SystemLanguage.Spanish:
                    {
                        PlayerPrefs.SetString("Lang", "es");
                        break;
                    }
                case SystemLanguage.ChineseSimplified:
                    {
                        PlayerPrefs.SetString("Lang", "ma");
                        break;
                    }
                case SystemLanguage.Unknown:
                    {
                        PlayerPrefs.SetString("Lang", "en");
                        break;
                    }
                default:
                    {
                        PlayerPrefs.SetString("Lang", "en");
                        break;
                    }
            }
        }
        // For example, code "fr" loads the Resources asset localizedText_fr.
        LoadLocalizedText("localizedText_" + PlayerPrefs.GetString("Lang", "en"));
        yield return null;
    }
    public void LoadLocalizedText(string fileName)
    {
        // Resources.Load returns null when no asset has that name, so the file has to exist for
        // the next line to read it.
        TextAsset textAsset = Resources.Load<TextAsset>(fileName);
        LocalizationData newData = JsonUtility.FromJson<LocalizationData>(textAsset.text);
        // A fresh dictionary replaces the previous language wholesale, and Dictionary.Add throws
        // if the file repeats a key.
        localizedText = new Dictionary<string, string>();
        for (int i = 0; i < newData.items.Length; i++)
        {
            localizedText.Add(newData.items[i].key, newData.items[i].value);
        }

        // isReady is set only after every item is stored, and nothing here clears it again.
        isReady = true;
    }

    /// <summary>
    /// Needs LoadLocalizedText to have run first, because that is where the dictionary is created.
    /// A missing key returns the fallback plus the key, e.g. "Localized text not found team".
    /// </summary>
    public string GetLocalizedValue(string key, TextMeshProUGUI tmp)
    {
        string result = missingTextString + " " + key;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }
        // When a component is given, CJK results get the chinois font and other results move from
        // chinois back to normal. Any other font is left alone for non-CJK text.
        if (tmp != null)
        {
            if (IsChinese(result) && tmp.font != chinois)
            {
                tmp.font = chinois;
            }
            else if (!IsChinese(result) && tmp.font == chinois)
            {
                tmp.font = normal;
            }
        }
        return result;
    }

    /// <summary>
    /// Applies the same font rule to text already shown, such as input fields, without looking
    /// anything up.
    /// </summary>
    public void check(TMP_Text tmp)
    {
        if (IsChinese(tmp.text))
        {
            tmp.font = LocalizationManager.instance.chinois;
        }
        else if (tmp.font == LocalizationManager.instance.chinois)
        {
            tmp.font = LocalizationManager.instance.normal;
        }
    }

    public bool GetIsReady()
    {
        return isReady;
    }

    public TMP_FontAsset normal;
    public TMP_FontAsset chinois;


    public bool IsChinese(string text)
    {
        return text.Any(c => c >= 0x4E00 && c <= 0x9FCC);
    }

}
