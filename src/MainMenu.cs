/*
 * Runs the main menu as a row of pages in Parts, stepped with the left and right buttons, with
 * currentw as the page index. Entering page 2 builds the deck panel. Moving to index 3 gathers
 * team names from Parameters and starts a game in GamePanel instead of showing a page. Banner ads
 * are refreshed through PubPatron unless a pack at index 1 to 7 was bought. DoShow and DoHide
 * slide panel in from, or out to, the right over half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class MainMenu : MonoBehaviour
{
    public Button right;
    public Button left;
    public List<GameObject> Parts;
    /// <summary>
    /// Index of the shown page; GoRight and GoLeft change it by one and then call Put.
    /// </summary>
    public int currentw;

    public Parameters param;
    public GamePanel gp;
    public Shop sp;

    public bool connected;
    public GameObject panel;


    void Start()
    {
        // An empty first name means first run, so all four slots get the localized "team" value
        // plus their number. LocalizationManager must already hold its table at this point.
        if (PlayerPrefs.GetString("PlayerName0",string.Empty)==string.Empty)
        {
                    for (int i = 0; i < 4; i++)
                    {
                        PlayerPrefs.SetString("PlayerName" + i, LocalizationManager.instance.GetLocalizedValue("team", null)+" "+(i+1));
                    }
        }
        Put(0);

    }

    void OnEnable()
    {
        CheckConnection();
    }

    public void CheckConnection(){
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("Reachable");
            connected = true;
            // The banner is refreshed only when a network is reachable and Apaye finds no bought
            // pack.
            if (!Apaye())
            {
                FindObjectOfType<PubPatron>().ChangeBannerAdd();
            }


        }
        else
        {
            Debug.Log("NotReachable");
            connected = false;
        }
    }

    /// <summary>
    /// Matches the EventHandler signature so it can be subscribed to an ad-closed event.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        adended = true;
        if (!Apaye())
        {
            FindObjectOfType<PubPatron>().ChangeBannerAdd();
        }

    }

    public void Put(int i)
    {
        if (i == 0)
        {
            left.gameObject.SetActive(false);
        }
        else
        {
            left.gameObject.SetActive(true);
        }
        // Page 2 rebuilds the deck panel from the key of the pack currently selected in the shop.
        if (i==2)
        {
            param.dp.Create(param.sp.keysofdecks[param.sp.selectedpack].key);
        }
        // Index 3 is not a page: Teams is refilled from the first nbp+1 fields, e.g. three names
        // when nbp is 2. The game then starts while the current page stays visible.
        if (i == 3)
        {
            param.Teams.Clear();
            for (int j = 0; j <= param.nbp; j++)
            {
                param.Teams.Add(param.InputFields[j].text);
            }
            StartCoroutine(LaunchGame());
        }
        else
        {
            foreach (GameObject part in Parts)
            {
                part.SetActive(false);
            }
            Parts[i].SetActive(true);
        }
    }

    public void OnEnter(int k)
    {
        // Saves the edited name of slot k so it survives restarts and the default-name check in
        // the language manager.
        PlayerPrefs.SetString("PlayerName" + k, param.InputFields[k].text);
    }

    public void GoRight()
    {
        if (!Apaye())
        {
            FindObjectOfType<PubPatron>().ChangeBannerAdd();
        }
        currentw++;
        Put(currentw);
    }
    public void GoLeft()
    {

        currentw--;
        Put(currentw);
    }
    bool adended = true;

    public IEnumerator LaunchGame()
    {
        if (!Apaye())
        {
            FindObjectOfType<PubPatron>().ChangeBannerAdd();
        }


        gp.gameObject.SetActive(true);
        // The last argument is true when b is 1 or when there are at most two teams, whatever b
        // holds.
        gp.Init(param.Teams, param.sp.keysofdecks[param.sp.selectedpack].key,param.dp.selectedpack,param.b==1 || param.Teams.Count <= 2);

        // While the selected deck index is below 4, ModifyState receives the next index.
        if (param.dp.selectedpack < 4)
        {
            param.dp.ModifyState(param.dp.selectedpack + 1);
        }

        // Resets the index to 2, the page still visible, so later moves count from there.
        currentw = 2;

        yield return null;
    }

    public void Show(){
        StartCoroutine(DoShow());
    }

    public void Hide(){
        StartCoroutine(DoHide());
    }

    public IEnumerator DoShow(){
        // Over 0.5 s the anchors shift left by 2 per second; at 0.25 s the panel spans 0.5 to 1.5
        // of the parent width. A zero sizeDelta keeps the panel equal to its anchor rectangle.
        float st = Time.time;
        while(Time.time-st<0.5f){
            panel.transform.GetComponent<RectTransform>().anchorMin=new Vector2(1f-2*(Time.time-st),0f);
            panel.transform.GetComponent<RectTransform>().anchorMax=new Vector2(2f-2*(Time.time-st),1f);
            panel.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(0f,0f);
            yield return null;
        }
        // Snaps to the exact full-screen anchors, because the last frame stops short of 0.5 s.
        panel.transform.GetComponent<RectTransform>().anchorMin=new Vector2(0f,0f);
        panel.transform.GetComponent<RectTransform>().anchorMax=new Vector2(1f,1f);
        panel.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(0f,0f);
    }

    public IEnumerator DoHide(){
        float st = Time.time;
        while(Time.time-st<0.5f){
            // Mirror of DoShow: the anchors go from 0–1 to 1–2, ending just beyond the right edge.
            panel.transform.GetComponent<RectTransform>().anchorMin=new Vector2(2f*(Time.time-st),0f);
            panel.transform.GetComponent<RectTransform>().anchorMax=new Vector2(1f+2f*(Time.time-st),1f);
            panel.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(0f,0f);
            yield return null;
        }
        panel.transform.GetComponent<RectTransform>().anchorMin=new Vector2(1f,0f);
        panel.transform.GetComponent<RectTransform>().anchorMax=new Vector2(2f,1f);
        panel.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(0f,0f);
    }
    /// <summary>
    /// Returns true if the "bought" flag is 1 for any pack key at indices 1 to 7. Index 0 is not
    /// checked, and keysofdecks needs at least eight entries.
    /// </summary>
    private bool Apaye()
    {
        return PlayerPrefs.GetInt("bought" + sp.keysofdecks[1].key, 0) == 1 ||
                PlayerPrefs.GetInt("bought" + sp.keysofdecks[2].key, 0) == 1 ||
                PlayerPrefs.GetInt("bought" + sp.keysofdecks[3].key, 0) == 1 ||
                PlayerPrefs.GetInt("bought" + sp.keysofdecks[4].key, 0) == 1 ||
                PlayerPrefs.GetInt("bought" + sp.keysofdecks[5].key, 0) == 1 ||
                PlayerPrefs.GetInt("bought" + sp.keysofdecks[6].key, 0) == 1 ||
                PlayerPrefs.GetInt("bought" + sp.keysofdecks[7].key, 0) == 1;
    }
}
