/*
 * Tints every listed image and text with one of five fixed colours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Skin : MonoBehaviour
{
    public List<Image> allskin;
    public List<TextMeshProUGUI> texts;
    Color[] cols = new Color[] {
        new Color32(243,57,66,255),
        new Color32(48,119,178,255),
        new Color32(63,186,119,255),
        new Color32(179,88,221,255),
        new Color32(30,191,25,255)
        };
    /// <summary>
    /// i indexes cols, so it must be 0 to 4 or the lookup throws; images and texts always get the
    /// same colour.
    /// </summary>
    public void Put(int i)
    {
        foreach(Image img in allskin)
        {
            img.color = cols[i];
        }
        foreach(TextMeshProUGUI txt in texts)
        {
            txt.color = cols[i];
        }
    }
}
