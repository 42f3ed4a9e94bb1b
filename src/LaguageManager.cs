/*
 * Start wires the language buttons, and a click stores the paired code under "Lang". ChecksButtons
 * highlights the button whose code matches the stored one and starts TranslateAll. TranslateAll
 * reloads the text through LocalizationManager, rebuilds default team names, then reapplies every
 * LocalizedText and every font in the scene. The buts and langs lists are paired by index, so
 * langs needs at least as many entries as buts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This simple script is used to change language and store this change in player preferences
/// </summary>
public class LaguageManager : MonoBehaviour {

	/// <summary>
	/// Language codes paired by position with buts, so the code at index i belongs to the button at
	/// index i.
	/// </summary>
	public List<string> langs;
    public List<Button> buts;
    public Button main;


    void Start()
    {
        int i = 0;
        foreach (Button but in buts)
        {
            // Copy of the counter for the lambda, since capturing i itself would give every
            // listener its final value. Only buttons 0 to 4 get a listener, though all of them
            // lose their old ones.
            int j = i;
            but.onClick.RemoveAllListeners();
            if (i <= 4)
            {
                but.onClick.AddListener(() => putButton(j));
            }

            i++;
        }
        ChecksButtons();
    }

    void ChecksButtons()
    {
        int i = 0;

        foreach (Button but in buts)
        {
            if (langs[i] == PlayerPrefs.GetString("Lang", "en"))
            {
                // A dark translucent tint marks the selected language. GetComponentsInChildren
                // includes the button's own Image, so index 1 is the child image whose sprite is
                // copied onto main's first child.
                but.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.2f);
                main.transform.GetChild(0).GetComponent<Image>().sprite = but.GetComponentsInChildren<Image>()[1].sprite;


            }
            else
            {
                but.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
            }
            i++;
        }
        StartCoroutine(TranslateAll());
    }


    IEnumerator TranslateAll()
    {
        // GoWhenReady loads the file for the stored code before its first yield, so the new
        // dictionary is in place once StartCoroutine returns. The wait loop only holds while
        // isReady has never been set.
        StartCoroutine(LocalizationManager.instance.GoWhenReady());
        while (!LocalizationManager.instance.GetIsReady())
        {
            yield return null;
        }
        // A name that ends in its own slot number counts as a default and is rebuilt in the new
        // language. For example, slot 1 holding "Team 2" becomes the localized "team" value plus "
        // 2".
        for (int i=0;i<4;i++){
            if (PlayerPrefs.GetString("PlayerName"+i).EndsWith((i+1)+""))
            {
                PlayerPrefs.SetString("PlayerName"+i,LocalizationManager.instance.GetLocalizedValue("team", null)+" "+(i+1));
            }
        }
        if (FindObjectOfType<Parameters>() != null)
        {
            for(int i=0;i<=FindObjectOfType<Parameters>().nbp;i++){
                FindObjectOfType<Parameters>().InputFields[i].text=PlayerPrefs.GetString("PlayerName"+i);
            }
        }
        // Calling ChangeKey with the unchanged key pulls each label's text from the reloaded
        // dictionary.
        foreach (LocalizedText locatxt in FindObjectsOfType<LocalizedText>())
        {
            locatxt.ChangeKey(locatxt.key);
        }
        foreach (TMPro.TMP_InputField field in FindObjectsOfType<TMPro.TMP_InputField>())
        {
            LocalizationManager.instance.check(field.textComponent);
        }
        if (FindObjectOfType<Parameters>() != null)
        {
            int i = 0;
            // The field index matches the PlayerName<i> key, so fonts follow the stored names
            // rather than the text in the field.
            foreach (TMPro.TMP_InputField field in FindObjectOfType<Parameters>().InputFields)
            {
                if (IsChinese(PlayerPrefs.GetString("PlayerName" + i)))
                {
                    field.textComponent.font = LocalizationManager.instance.chinois;
                }
                else if (field.textComponent.font == LocalizationManager.instance.chinois)
                {
                    field.textComponent.font = LocalizationManager.instance.normal;
                }
                i++;
            }
        }
    }

    void putButton(int i)
    {
        PlayerPrefs.SetString("Lang", langs[i]);
        ChecksButtons();
    }


    /// <summary>
    /// Returns true when any character lies in the CJK Unified Ideographs range U+4E00 to U+9FCC;
    /// an empty string gives false.
    /// </summary>
    public bool IsChinese(string text)
    {
        return text.Any(c => c >= 0x4E00 && c <= 0x9FCC);
    }

}
