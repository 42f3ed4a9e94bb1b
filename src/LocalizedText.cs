/*
 * Shows the translation of key in the TextMeshProUGUI on the same object each time the object is
 * enabled. It first waits until LocalizationManager exists and has loaded its table. Other scripts
 * call ChangeKey directly to switch keys or to refresh after a language change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class LocalizedText : MonoBehaviour
{
    public string key;
    void OnEnable()
    {
        StartCoroutine(Dochangekey());
    }
    IEnumerator Dochangekey()
    {
        while (LocalizationManager.instance == null)
        {
            yield return null;
        }
        while (!LocalizationManager.instance.isReady)
        {
            yield return null;
        }


        ChangeKey(key);
    }

    public void ChangeKey(string nkey)
    {
		
        key = nkey;
        // GetLocalizedValue already adjusts the font; the check below repeats the rule on the
        // final text.
        var tmp = GetComponent<TextMeshProUGUI>();
        tmp.text = LocalizationManager.instance.GetLocalizedValue(key, tmp);

        if (IsChinese(tmp.text))
        {
            tmp.font = LocalizationManager.instance.chinois;
        }
        else if (tmp.font == LocalizationManager.instance.chinois)
        {
            tmp.font = LocalizationManager.instance.normal;
        }

    }
	
	public bool IsChinese(string text)
    {
		return text.Any(c => c >= 0x4E00 && c <= 0x9FCC);
	}
}
