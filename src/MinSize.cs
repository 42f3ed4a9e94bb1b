/*
 * Gives a group of TextMeshPro labels one shared font size: the smallest size that auto-sizing
 * picks for any active label in tmp. It enables auto-sizing on all labels, waits one frame for the
 * sizes to be computed, then applies that size. Labels in tmpesclave take the size without being
 * measured.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MinSize : MonoBehaviour {

    public List<TextMeshProUGUI> tmp;
    public List<TextMeshProUGUI> tmpesclave;

    void OnEnable(){
        StartCoroutine(Size());
    }

    public IEnumerator Size(){


        foreach (TextMeshProUGUI text in tmp)
        {
            text.enableAutoSizing = true;
        }

        foreach (TextMeshProUGUI text in tmpesclave)
        {
            text.enableAutoSizing = true;
        }

        yield return null;

        // Starting at 100 caps the shared size, and if no label in tmp is active, every label gets
        // 100.
        float minfont = 100;

        foreach(TextMeshProUGUI text in tmp){
            if(text.IsActive() && text.fontSize < minfont){
                minfont = text.fontSize;
            }
        }

        foreach(TextMeshProUGUI text in tmp){
            text.fontSizeMax = minfont;
            text.fontSize = minfont;
        }

        foreach(TextMeshProUGUI text in tmpesclave){
            text.fontSizeMax = minfont;
            text.fontSize = minfont;
        }

        yield return null;
    }
}
