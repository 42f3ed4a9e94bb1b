/*
 * Marks each pack image as played, started or not played from PlayerPrefs flags keyed by a deck
 * string and a 1-based pack number, and highlights one selection button. Create wires the buttons,
 * so it must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DeckPanel : MonoBehaviour
{
    public List<Image> imgs;
    public List<Button> mains;

    public Sprite notplayed;
    public Sprite played;
    public Sprite started;

    public Sprite selected;
    public Sprite notselected;

    public int selectedpack = 0;

    public void Create(string str) {


        int b = 1;
        foreach (var img in imgs) {
            // b is copied so that each listener captures its own pack index rather than the final
            // value of b.
            int k = b;
            mains[k-1].onClick.AddListener(() => { ModifyState(k-1); });

            if (PlayerPrefs.GetInt("played" + str + b.ToString(), 0) == 1)
            {
                img.sprite = played;
            }
            else if (PlayerPrefs.GetInt("started" + str + b.ToString(), 0) == 1)
            {
                img.sprite = started;
            }
            else {
                img.sprite = notplayed;
                // The selection only moves down: with selectedpack at 3 and pack 3 unplayed, index
                // 2 is chosen.
                if (k - 1 < selectedpack) {
                    selectedpack = k - 1;
                }
            }
            b += 1;
        }

        ModifyState(selectedpack);
    }
    public void ModifyState(int i) {
      
        selectedpack = i;

        for (int k = 0; k < mains.Count; k++)
        {
            mains[k].GetComponent<Image>().sprite = notselected;
        }
        mains[i].GetComponent<Image>().sprite = selected;
    }
}
