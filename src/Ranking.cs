/*
 * Sets up the ranking screen each time it is enabled. Every label in Texts takes the chinois font
 * when the stored language is "ma" and the normal font otherwise. The share object is shown only
 * when GamePanel's currentEnigme equals 10.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Ranking : MonoBehaviour
{

    public List<GameObject> Children;
    public List<TextMeshProUGUI> Texts;
    public List<Image> Grenouilles;
    public List<TextMeshProUGUI> teamnames;
    public GameObject share;

    void OnEnable()
    {
        foreach (TextMeshProUGUI text in Texts)
        {
            if (PlayerPrefs.GetString("Lang")=="ma")
            {
                text.font = LocalizationManager.instance.chinois;
            }
            else
            {
                text.font = LocalizationManager.instance.normal;
            }
            
        }
        // An active GamePanel must exist, since the lookup result is used directly.
        if (FindObjectOfType<GamePanel>().currentEnigme==10){
            share.SetActive(true);
        }
        else
        {
            share.SetActive(false);
        }
    }
}
