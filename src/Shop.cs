/*
 * Handles pack selection: each enable shows every deck as bought and selects pack 0, and clicking
 * a deck or its matching main button makes that pack the selected one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq.Expressions;

public class Shop : MonoBehaviour
{
    public GameObject bp;
    public List<Button> decks;
    public List<Image> deck2;
    public List<LocalizedText> keysofdecks;
    public List<Button> mains;
    public Sprite notbought;
    public Sprite bought;
    public Sprite selected;
    List<string> shopids;
    public int selectedpack;
    private GameObject fuckingwait;
    private void OnEnable()
    {
        CheckPacks();
        ModifyState(0);
    }
    private void CheckPacks()
    {
        int i = 0;
        foreach (Button p in decks)
        {
            p.onClick.RemoveAllListeners();
            // Copies i so each lambda captures its own index rather than the final loop value.
            int j = i;
            p.onClick.AddListener(() => ModifyState(j));
            p.GetComponent<Image>().sprite = bought;
            // mains and deck2 are indexed by deck position, so both need at least as many entries
            // as decks.
            deck2[i].enabled = false;

            mains[j].onClick.RemoveAllListeners();
            mains[j].onClick.AddListener(() => ModifyState(j));
            i++;
        }
    }
    private void ModifyState(int i)
    {

        // Resets every main button to bought before highlighting the chosen one, so only one shows
        // as selected.
        for (int j = 0; j < mains.Count; j++)
        {
            mains[j].GetComponent<Image>().sprite = bought;
        }
        selectedpack = i;
        mains[i].GetComponent<Image>().sprite = selected;
    }
}
