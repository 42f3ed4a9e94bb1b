/*
 * Fills the shared riddle card with a localized title from d, the current riddle text and a pack
 * image chosen by the selected pack. For packs 0 and 7 the localized riddle is split after its
 * first line break into a subtitle and a body; other packs put the whole text in the body and
 * clear the subtitle.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SharePanel : MonoBehaviour
{
    public TextMeshProUGUI titre;
    public TextMeshProUGUI stitre;
    public TextMeshProUGUI enigme;
    public Image photopack;
    public List<Sprite> sprites;
    public void Init()
    {
        GamePanel g = FindObjectOfType<GamePanel>();
        titre.text = LocalizationManager.instance.GetLocalizedValue(g.d, titre);
        if (FindObjectOfType<MainMenu>().param.sp.selectedpack == 0 || FindObjectOfType<MainMenu>().param.sp.selectedpack == 7)
        {
            string s = LocalizationManager.instance.GetLocalizedValue(g.ChosenEnigmes[g.currentEnigme] + "enigme", enigme);
            s = LocalizationManager.instance.GetLocalizedValue(g.ChosenEnigmes[g.currentEnigme] + "enigme", stitre);
            int i = 0;
            // Scans two-character windows until one holds a newline; with no newline, Substring
            // runs past the end and throws.
            for (; !s.Substring(i, 2).Contains("\n"); i++)
            {

            }
            // For "Ab\n\nText" the loop stops at 1, i becomes 4, the body is "Text" and the
            // subtitle is "Ab".
            i += 3;
            enigme.text = s.Substring(i);
            stitre.text = s.Substring(0, i - 2);
        }else
        {
            enigme.text= LocalizationManager.instance.GetLocalizedValue(g.ChosenEnigmes[g.currentEnigme] + "enigme", enigme);
            stitre.text = null;
        }
        // sprites needs an entry for every selectedpack value that can occur.
        photopack.sprite = sprites[FindObjectOfType<MainMenu>().param.sp.selectedpack];
    }
}
