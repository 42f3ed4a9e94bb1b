/*
 * Same as the TextMesh version but writes to a TextMeshProUGUI; shaping runs only once, in Start.
 */
using UnityEngine;
using ArabicSupport;
using TMPro;

public class FixGUITextCS : MonoBehaviour
{
    public string text;
    public bool tashkeel = true;
    public bool hinduNumbers = true;

    void Start()
    {
        gameObject.GetComponent<TextMeshProUGUI>().text =  ArabicFixer.Fix(text, tashkeel, hinduNumbers);
    }

    void Update()
    {

    }
}
