/*
 * Runs one ten-riddle round of the quiz for one to four teams. Init builds ten localization key
 * prefixes from the deck and number, resets Score and winners, and picks a random starting team.
 * GoNextQuestion then fills the riddle, answer and hint texts from those prefixes. With several
 * teams, GiveAnswer leads to chooseWinner, whose buttons call pickedwinner and then ChangeWinner
 * to record one winner per question index. Next advances to the next question, and in non-boss
 * mode it goes through the CheckIfBossHere intro first. When currentEnigme reaches
 * ChosenEnigmes.Count, the round is flagged "played" in PlayerPrefs and the ranking or the
 * ShowPanel dialog appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public TextMeshProUGUI toptxt;
    public TextMeshProUGUI question;
    public TextMeshProUGUI questionvote;
    public TextMeshProUGUI BulleTxt;
    public TextMeshProUGUI reponse;
    public TextMeshProUGUI indice1;
    public TextMeshProUGUI indice2;
    public TextMeshProUGUI number;
    /// <summary>
    /// Zero-based index into ChosenEnigmes. When it equals ChosenEnigmes.Count, the round is over.
    /// </summary>
    public int currentEnigme;
    /// <summary>
    /// Key prefixes of the form deck_number_index_. Suffixes such as "enigme" or "reponse" are
    /// appended to them when texts are looked up.
    /// </summary>
    public List<string> ChosenEnigmes;
    public List<string> Teams;
    /// <summary>
    /// Maps each team index to its points. It is only created when there is more than one team.
    /// </summary>
    public Dictionary<int, int> Score;
    /// <summary>
    /// Maps a question index to the team index credited for it, so GoBefore and ChangeWinner can
    /// take the point back.
    /// </summary>
    private Dictionary<int, int> winners;
    public Button lc;
    public Button lc2;
    public Button lc3;
    public GameObject share;
    public GameObject trait1;
    public GameObject trait2;
    public Shop sp;
    /// <summary>
    /// Index into Teams of the team introduced by CheckIfBossHere and left out of the winner
    /// picker. It is -1 when Init runs in boss-plays mode.
    /// </summary>
    private int boss;
    /// <summary>
    /// The first randomly chosen boss. GoBefore falls back to it when no winner is recorded.
    /// </summary>
    private int firstboss;
    public Skin skin;
    public List<GameObject> ToHide;
    public GameObject main;
    public GameObject pickWinner;
    /// <summary>
    /// When true, every team appears in the winner picker and Next skips the boss intro screen.
    /// </summary>
    private bool bossplay;
    public GameObject rankbutton;
    public Ranking rank;
    public string d;
    /// <summary>
    /// Deck name plus the one-based number, used as the suffix of the "started" and "played"
    /// PlayerPrefs keys.
    /// </summary>
    private string save;
    /// <summary>
    /// Rects that Masquer parks at the hidden anchor position used by DoHide.
    /// </summary>
    public List<RectTransform> Amasquer;
    public List<Sprite> grenouilles;
    public GameObject warning;

    /// <summary>
    /// Fills the ranking panel from Score. Slots past the team count are hidden, so the layout
    /// holds at most four teams.
    /// </summary>
    public void ActiveRank()
    {
        rank.gameObject.SetActive(true);
        for (int i = Teams.Count; i < 4; i++)
        {
            rank.Children[i].SetActive(false);
        }
        // Negating the value sorts by descending score. OrderBy is stable, so tied teams keep
        // ascending team index order.
        var ranked = Score.OrderBy(p => -p.Value);
        for (int i = 0; i < Teams.Count; i++)

        {
            rank.Texts[ranked.ElementAt(i).Key].text = ranked.ElementAt(i).Value.ToString();
            rank.Children[ranked.ElementAt(i).Key].transform.SetSiblingIndex(i);
            // The leader gets sprite 5, the last place sprite 1, second of four sprite 4, and the
            // rest sprite 3. For example, with three teams scoring {0:2, 1:5, 2:1} the order is 1,
            // 0, 2: team 1 goes to sibling 0 with sprite 5, team 0 gets sprite 3, and team 2 gets
            // sprite 1.
            if (i == 0)
            {
                rank.Grenouilles[ranked.ElementAt(i).Key].sprite = grenouilles[5];
            }
            else if (i == Teams.Count - 1)
            {
                rank.Grenouilles[ranked.ElementAt(i).Key].sprite = grenouilles[1];
            }
            else if (Teams.Count == 4 && i == 1)
            {
                rank.Grenouilles[ranked.ElementAt(i).Key].sprite = grenouilles[4];
            }
            else
            {
                rank.Grenouilles[ranked.ElementAt(i).Key].sprite = grenouilles[3];
            }
        }
    }

    /// <summary>
    /// Number is zero-based and shifted by one in every key. Bplay chooses the mode in which any
    /// team can win each question.
    /// </summary>
    public void Init(List<string> teams, string deck, int number, bool bplay)
    {
        question.enabled = true;
        questionvote.enabled = true;
        trait1.SetActive(false);
        trait2.SetActive(false);
        // The "ma" language switches these labels to the chinois font. Only the first teams.Count
        // name slots are touched.
        if (PlayerPrefs.GetString("Lang")=="ma")
        {
            toptxt.font = LocalizationManager.instance.chinois;
            for (int i = 0; i < teams.Count; i++)
            {
                rank.teamnames[i].font = LocalizationManager.instance.chinois;
                pickWinner.GetComponent<ChooseWinner>().teamnames[i].font = LocalizationManager.instance.chinois;
            }
        }
        else
        {
            toptxt.font = LocalizationManager.instance.normal;
            for (int i = 0; i < teams.Count; i++)
            {
                rank.teamnames[i].font = LocalizationManager.instance.normal;
                pickWinner.GetComponent<ChooseWinner>().teamnames[i].font = LocalizationManager.instance.normal;
            }
        }

        d = deck;
        // Until the round ends, clicking the ranking only closes it. The end-of-round code rebinds
        // it to ShowPanel.
        rank.GetComponent<Button>().onClick.RemoveAllListeners();
        rank.GetComponent<Button>().onClick.AddListener(() =>
        {
            rank.gameObject.SetActive(false);
        });
        // For example, deck "x" with number 0 gives save "x1", so the key becomes "startedx1".
        save = deck + (number + 1).ToString();
        PlayerPrefs.SetInt("started" + save, 1);
        currentEnigme = 0;
        bossplay = bplay;
        Teams = teams;
        int t = 0;
        foreach (string s in teams)
        {
            rank.teamnames[t].text = s;
            pickWinner.GetComponent<ChooseWinner>().teamnames[t].text = s;
            t++;
        }
        // With fewer than three teams, every team is offered in the winner picker. The branch
        // below still tests bplay, not bossplay.
        if (teams.Count < 3)
        {
            bossplay = true;
        }
        ChosenEnigmes = new List<string>();
        for (int i = 1; i < 11; i++)
        {
            string path = "";
            path += deck;
            path += "_";
            path += (number + 1);
            path += "_";
            path += i;
            path += "_";
            ChosenEnigmes.Add(path);
        }
        boss = UnityEngine.Random.Range(0, Teams.Count);
        firstboss = boss;
        // Solo mode never creates Score or winners. The later multi-team checks keep solo play
        // away from them.
        if (teams.Count == 1)
        { 
            toptxt.text = LocalizationManager.instance.GetLocalizedValue("modesolo", toptxt);
            GoNextQuestion();
            skin.Put(4);
            rankbutton.SetActive(false);
        }
        else if (bplay)
        {
            rankbutton.SetActive(true);
            // A boss of -1 matches no team index, so chooseWinner hides nobody.
            boss = -1;
            toptxt.text = LocalizationManager.instance.GetLocalizedValue("question_boss", toptxt);
            Score = new Dictionary<int, int>();
            winners= new Dictionary<int, int>();
            for (int i = 0; i < Teams.Count; i++)
            {
                Score.Add(i, 0);
            }
            GoNextQuestion();
            skin.Put(4);
        }
        else
        {
            rankbutton.SetActive(true);
            // Non-boss mode opens on the boss intro screen. Its OK button then calls
            // GoNextQuestion.
            CheckIfBossHere();
            Score=new Dictionary<int, int>();
            winners = new Dictionary<int, int>();

            for (int i = 0; i < Teams.Count; i++)
            {
                Score.Add(i, 0);

            }
        }
    }
    /// <summary>
    /// Steps back one question and takes back the point awarded for it. For example, at
    /// currentEnigme 3 with winners[2] = 1, the index becomes 2, Score[1] loses one, and entry 2 is
    /// removed.
    /// </summary>
    public void GoBefore()
    {
        Debug.Log(currentEnigme);
        if (currentEnigme > 0)
        {
            currentEnigme--;
            if (Teams.Count > 1 && winners.ContainsKey(currentEnigme))
            {
                Score[winners[currentEnigme]]--;
                winners.Remove(currentEnigme);
            }
            if (Teams.Count > 1 && !bossplay)
            {
                // The boss becomes the value of the last entry enumerated from winners, or
                // firstboss when none are left, and the intro screen is shown again.
                boss = winners.Count > 0 ? winners.Last().Value : firstboss;
                CheckIfBossHere();
            }
            else
            {
                GoNextQuestion();
            }
        }
    }
    /// <summary>
    /// Advances without recording a winner. Solo mode reaches it from the answer button after
    /// GiveAnswer.
    /// </summary>
    public void GoNext()
    {
        // Players who have bought none of the checked decks see an interstitial ad first.
        if (!Apaye())
        {
            FindObjectOfType<PubPatron>().ShowIntestitialAdd();
        }
        share.SetActive(false);
        trait1.SetActive(false);
        trait2.SetActive(false);
        Debug.Log("la");
        currentEnigme++;
        // Masquer runs once per ToHide entry. It resets the same rects each time, so the result is
        // the same as a single call.
        foreach (GameObject g in ToHide)
        {
            g.SetActive(false);
            Masquer();
        }
        // Past the last question: flag the round as played, then show the ranking before ShowPanel
        // when there are several teams.
        if (currentEnigme == ChosenEnigmes.Count)
        {
            PlayerPrefs.SetInt("played" + save, 1);
            Debug.Log("played" + save);
            question.enabled = false;
            questionvote.enabled = false;
            if (Teams.Count > 1)
            {
                ActiveRank();
                rank.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                rank.gameObject.GetComponent<Button>().onClick.AddListener(ShowPanel);
            }
            else
            {
                ShowPanel();
            }

        }
        else
        {
            GoNextQuestion();
        }

    }
    /// <summary>
    /// Redraws the current question. Init, GoBefore, Next and the boss intro all reach it, so it
    /// repeats the end-of-round check itself.
    /// </summary>
    public void GoNextQuestion()
    {
        // Stops running DoShow or DoHide animations so they cannot move panels after they are
        // reset below.
        StopAllCoroutines();
        foreach (GameObject g in ToHide)
        {
            g.SetActive(false);
            Masquer();
        }
        lc2.gameObject.SetActive(true);
        lc3.gameObject.SetActive(true);
        // Lc and lc2 are rebound for the question phase. Lc3 keeps whatever listeners it already
        // had.
        lc.onClick.RemoveAllListeners();
        lc2.onClick.RemoveAllListeners();
        lc.onClick.AddListener(GiveAnswer);
        lc2.onClick.AddListener(GiveAdviceprelude);
        lc.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("reponse", lc.GetComponentInChildren<TextMeshProUGUI>());
        lc2.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("indice1", lc2.GetComponentInChildren<TextMeshProUGUI>());
        lc3.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("suivant", lc3.GetComponentInChildren<TextMeshProUGUI>());
        Debug.Log(ChosenEnigmes.Count);
        if (currentEnigme == ChosenEnigmes.Count)
        {
            PlayerPrefs.SetInt("played" + save, 1);
            Debug.Log("played" + save);
            question.enabled = false;
            questionvote.enabled = false;
            if (Teams.Count > 1)
            {
                ActiveRank();
                rank.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                rank.gameObject.GetComponent<Button>().onClick.AddListener(ShowPanel);

            }
            else
            {
                ShowPanel();
            }

        }
        else
        {
            // The "/10" is fixed and matches the ten prefixes built in Init.
            number.text = (currentEnigme + 1).ToString() + "/10";
            trait1.SetActive(true);
            trait2.SetActive(true);
            question.text = LocalizationManager.instance.GetLocalizedValue(ChosenEnigmes[currentEnigme]+"enigme", question);
            reponse.text = LocalizationManager.instance.GetLocalizedValue(ChosenEnigmes[currentEnigme] + "reponse", reponse);
            indice1.text = LocalizationManager.instance.GetLocalizedValue(ChosenEnigmes[currentEnigme] + "indice1", indice1);
            indice2.text = LocalizationManager.instance.GetLocalizedValue(ChosenEnigmes[currentEnigme] + "indice2", indice2);
        }
        if (Teams.Count > 1)
        {
            BulleTxt.text = LocalizationManager.instance.GetLocalizedValue("modeboss_enigme", BulleTxt);
        }
        else
        {
            BulleTxt.text = LocalizationManager.instance.GetLocalizedValue("vouslavez", BulleTxt);
            
        }
        // Each text's ScrollEnable sits three parents up. Size is called after the new text is
        // set.
        question.transform.parent.parent.parent.GetComponent<ScrollEnable>().Size();
        reponse.transform.parent.parent.parent.GetComponent<ScrollEnable>().Size();
        indice1.transform.parent.parent.parent.GetComponent<ScrollEnable>().Size();
        indice2.transform.parent.parent.parent.GetComponent<ScrollEnable>().Size();
    }

    /// <summary>
    /// Without a purchase this shows a reward ad and does not call GiveAdvice on that path. With a
    /// purchase the hint opens at once.
    /// </summary>
    public void GiveAdviceprelude()
    {
        if (!Apaye())
        {
            FindObjectOfType<PubPatron>().ChangeBannerAdd();
            FindObjectOfType<PubPatron>().ShowRewardAdd();
        }
        else
        {
            GiveAdvice();
        }

    }

    /// <summary>
    /// The first call reveals ToHide[1] and relabels lc2 for the second hint. The next call reveals
    /// ToHide[2] and hides lc2, so at most two hints appear per question.
    /// </summary>
    public void GiveAdvice()
    {
        Masquer();
        if (!ToHide[1].gameObject.activeSelf)
        {
            ToHide[1].SetActive(true);
            // Invoking the panel's own button runs whatever listeners it carries, exactly as if
            // the player had clicked it.
            ToHide[1].GetComponent<Button>().onClick.Invoke();
            lc2.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("indice2", lc2.GetComponentInChildren<TextMeshProUGUI>());
        }
        else
        {
            ToHide[2].SetActive(true);
            ToHide[2].GetComponent<Button>().onClick.Invoke();
            lc2.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("indice1", lc2.GetComponentInChildren<TextMeshProUGUI>());
            lc2.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Puts every rect at anchors -0.9 to -0.2, the same end position DoHide uses, which lies under
    /// the visible 0 to 0.7 band.
    /// </summary>
    public void Masquer()
    {
        foreach (RectTransform r in Amasquer)
        {
            r.anchorMin = new Vector2(0, -0.9f);
            r.anchorMax = new Vector2(1, -0.2f);
            r.sizeDelta = new Vector2(0, 0);
        }

    }
    /// <summary>
    /// Reveals the answer panel and turns lc into the "found" button and lc3 into the "not found"
    /// label. Lc3's listeners are not changed here.
    /// </summary>
    public void GiveAnswer()
    {
        Masquer();
        lc.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("reponsetrouv", lc.GetComponentInChildren<TextMeshProUGUI>());
        lc3.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("reponsenontrouv", lc3.GetComponentInChildren<TextMeshProUGUI>());
        lc.onClick.RemoveAllListeners();
        // With several teams, "found" opens the winner picker. In solo mode it simply advances.
        if (Teams.Count > 1)
        {
            Debug.Log("la");
            lc.onClick.AddListener(chooseWinner);
            lc.onClick.AddListener(Masquer);
        }
        else
        {
            lc.onClick.AddListener(GoNext);
            lc.onClick.AddListener(Masquer);

        }
        ToHide[0].SetActive(true);
        ToHide[0].GetComponent<Button>().onClick.Invoke();
    }
    /// <summary>
    /// Swaps the main view for the winner picker. The picker's background button is cleared, so it
    /// does nothing until a team is picked.
    /// </summary>
    public void chooseWinner()
    {
        share.SetActive(false);
        trait1.SetActive(false);
        trait2.SetActive(false);
    
        StopAllCoroutines();
        foreach (GameObject g in ToHide)
        {
            g.SetActive(false);
            Masquer();
        }
        main.SetActive(false);
        pickWinner.SetActive(true);
        pickWinner.GetComponent<Button>().onClick.RemoveAllListeners();
        if(bossplay)
        questionvote.text = LocalizationManager.instance.GetLocalizedValue("bossnoplay_resultat", questionvote);
        else
        {
            questionvote.text = toptxt.text + " " + LocalizationManager.instance.GetLocalizedValue("modeboss_resultat", questionvote);
        }
        // Slots for nonexistent teams, up to the four the UI holds, are hidden.
        for (int i = Teams.Count; i < 4; i++)
        {
            pickWinner.GetComponent<ChooseWinner>().Children[i].SetActive(false);
        }
        Debug.Log(boss);

        for (int g = 0; g < Teams.Count; g++)
        {
            // Copying g gives each lambda its own index. The for loop variable is shared by all
            // iterations, so every closure would otherwise see the final value.
            int i = g;
            // The boss team cannot win its own question unless bossplay is set.
            if (bossplay || i != boss)
                
            {
                Debug.Log("la"+i);
                pickWinner.GetComponent<ChooseWinner>().Children[i].SetActive(true);
                pickWinner.GetComponent<ChooseWinner>().Buttons[i].onClick.RemoveAllListeners();
                pickWinner.GetComponent<ChooseWinner>().Buttons[i].onClick.AddListener(() => { StartCoroutine(pickedwinner(i, pickWinner.GetComponent<ChooseWinner>())); });
                pickWinner.GetComponent<ChooseWinner>().Grenouilles[i].sprite = grenouilles[0];
            }
            else
            {
                Debug.Log("ici"+i);
                pickWinner.GetComponent<ChooseWinner>().Children[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves the current question's point to team i. It requires an existing winners entry for
    /// currentEnigme. For example, with winners[4] = 0 and a click on team 2, Score[0] drops by
    /// one, Score[2] rises by one, and winners[4] becomes 2.
    /// </summary>
    public void ChangeWinner(int i ,ChooseWinner cw)
    {
        Score[winners[currentEnigme]]--;
        winners.Remove(currentEnigme);

        Debug.Log(i);
        // The newly credited team becomes the boss for the next intro.
        boss = i;

        Score[i]++;
        winners.Add(currentEnigme, i);

        for (int a = 0; a < Teams.Count; a++)
        {

            int j = a;
            cw.Buttons[a].onClick.RemoveAllListeners();
            // The buttons are rebound to ChangeWinner so further clicks keep switching the winner.
            cw.Buttons[a].onClick.AddListener(() => { ChangeWinner(j, cw); });
            if (a == i)
            {
                cw.Grenouilles[a].sprite = grenouilles[5];

            }
            else
            {
                cw.Grenouilles[a].sprite = grenouilles[2];
            }
        }
        pickWinner.GetComponent<Button>().onClick.RemoveAllListeners();
        pickWinner.GetComponent<Button>().onClick.AddListener(Next);
    }

    /// <summary>
    /// Records the first winner of the current question. Dictionary.Add throws on a duplicate key,
    /// which is why the buttons are rebound to ChangeWinner right after.
    /// </summary>
    public IEnumerator pickedwinner(int i,ChooseWinner cw)
    {
        Debug.Log(i);
        boss = i;
        Debug.Log(Score.Count);
        Score[i]++;
        winners.Add(currentEnigme,i);
        for (int a = 0; a < Teams.Count; a++)
        {
            
            int j = a;
            cw.Buttons[a].onClick.RemoveAllListeners();
            cw.Buttons[a].onClick.AddListener(()=>{ ChangeWinner(j,cw); });
            if (a == i)
            {
                cw.Grenouilles[a].sprite = grenouilles[5];
                
            }
            else
            {
                cw.Grenouilles[a].sprite = grenouilles[2];
            }
        }
        pickWinner.GetComponent<Button>().onClick.RemoveAllListeners();
        pickWinner.GetComponent<Button>().onClick.AddListener(Next);


        // All the work happens before this single yield. The coroutine then ends on the next
        // frame.
        yield return null;
    }
    /// <summary>
    /// Bound to the picker background once a winner is chosen. It advances past the current
    /// question.
    /// </summary>
    public void Next()
    {
        currentEnigme++;
        if (currentEnigme == ChosenEnigmes.Count)
        {
            PlayerPrefs.SetInt("played" + save, 1);
            Debug.Log("played" + save);
            question.enabled = false;
            questionvote.enabled = false;
            if (Teams.Count > 1)
            {
                ActiveRank();
                rank.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
                rank.gameObject.GetComponent<Button>().onClick.AddListener(ShowPanel);

            }
            else
            {
                ShowPanel();
            }

        }
        else
        {
            // Non-boss mode first introduces the new boss, the team that just won.
            if (bossplay)
            {
                GoNextQuestion();
            }
            else
            {
                CheckIfBossHere();
            }
            // Returns from the picker to the main view.
            main.SetActive(true);
            pickWinner.SetActive(false);

        }
    }
    /// <summary>
    /// Shows the intro for team boss. It needs boss to be a valid team index, so -1 here would fail
    /// at Teams[boss].
    /// </summary>
    public void CheckIfBossHere()
    {
        question.text = string.Empty;
        number.text = (currentEnigme + 1).ToString() + "/10";
        lc.onClick.RemoveAllListeners();
        // Lc becomes an OK button that opens the actual question.
        lc.onClick.AddListener(GoNextQuestion);
        lc.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("Oklong", lc.GetComponentInChildren<TextMeshProUGUI>());
        lc2.gameObject.SetActive(false);
        lc3.gameObject.SetActive(false);
        foreach (GameObject g in ToHide)
        {
            g.SetActive(false);
        }
        skin.Put(boss);
        toptxt.text = Teams[boss];
        BulleTxt.text = toptxt.text + " " +LocalizationManager.instance.GetLocalizedValue("modeboss_intro", BulleTxt);
    }

    /// <summary>
    /// Show and Hide run their slides as coroutines owned by this component, so StopAllCoroutines
    /// can cut them short.
    /// </summary>
    public void Show(GameObject panel)
    {
        StartCoroutine(DoShow(panel));
    }

    public void Hide(GameObject panel)
    {
        StartCoroutine(DoHide(panel));
    }


    /// <summary>
    /// Slides the panel up at two anchor units per second. At 0.45 s the anchors reach 0 and 0.7,
    /// the same values set after the loop, and that final step makes the end position exact
    /// whatever the frame timing.
    /// </summary>
    public IEnumerator DoShow(GameObject panel)
    {
        float st = Time.time;
        while (Time.time - st < 0.45f)
        {
            ((RectTransform)panel.transform).anchorMin = new Vector2(0f, -0.9f + 2f * (Time.time - st));
            ((RectTransform)panel.transform).anchorMax = new Vector2(1f, -0.2f + 2f * (Time.time - st));
            ((RectTransform)panel.transform).sizeDelta = new Vector2(0, 0);
            yield return null;
        }
        ((RectTransform)panel.transform).anchorMin = new Vector2(0f, 0f);
        ((RectTransform)panel.transform).anchorMax = new Vector2(1f, 0.7f);
        ((RectTransform)panel.transform).sizeDelta = new Vector2(0, 0);
    }

    /// <summary>
    /// Mirrors DoShow: over 0.45 s the anchors drop by 0.9, from 0 to 0.7 down to -0.9 to -0.2, the
    /// position Masquer also uses.
    /// </summary>
    public IEnumerator DoHide(GameObject panel)
    {
        float st = Time.time;
        while (Time.time - st < 0.45f)
        {
            ((RectTransform)panel.transform).anchorMin = new Vector2(0f, -0f - 2f * (Time.time - st));
            ((RectTransform)panel.transform).anchorMax = new Vector2(1f, 0.7f - 2f * (Time.time - st));
            ((RectTransform)panel.transform).sizeDelta = new Vector2(0, 0);
            yield return null;
        }
        ((RectTransform)panel.transform).anchorMin = new Vector2(0f, -0.9f);
        ((RectTransform)panel.transform).anchorMax = new Vector2(1f, -0.2f);
        ((RectTransform)panel.transform).sizeDelta = new Vector2(0, 0);
    }
    /// <summary>
    /// Opens the "play another round" dialog under the first Canvas found. The dialog needs at
    /// least three child Buttons.
    /// </summary>
    public void ShowPanel()
    {
        if (Teams.Count > 1)
            ActiveRank();
        var Warning = Instantiate(warning, FindObjectOfType<Canvas>().transform);
        Warning.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("autrepartie", Warning.GetComponentInChildren<TextMeshProUGUI>());
        // FindObjectOfType only returns active objects, so an open picker or ranking gets hidden
        // by all three buttons.
        if (FindObjectOfType<ChooseWinner>() != null)
        {
            Warning.GetComponentsInChildren<Button>()[0].onClick.AddListener(() => { FindObjectOfType<ChooseWinner>().gameObject.SetActive(false); });
            Warning.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => { FindObjectOfType<ChooseWinner>().gameObject.SetActive(false); });
            Warning.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => { FindObjectOfType<ChooseWinner>().gameObject.SetActive(false); });
        }
        if (FindObjectOfType<Ranking>() != null)
        {
            Warning.GetComponentsInChildren<Button>()[0].onClick.AddListener(() => { FindObjectOfType<Ranking>().gameObject.SetActive(false); });
            Warning.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => { FindObjectOfType<Ranking>().gameObject.SetActive(false); });
            Warning.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => { FindObjectOfType<Ranking>().gameObject.SetActive(false); });

        }
        // Every button disables this panel, which triggers OnDisable, and destroys the dialog.
        // Buttons 0 and 1 then call MainMenu.Put(2), while button 2 resets currentw to 0 and calls
        // Put(0).
        Warning.GetComponentsInChildren<Button>()[0].onClick.AddListener(() => { gameObject.SetActive(false); });
        Warning.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => { gameObject.SetActive(false); });
        Warning.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => { gameObject.SetActive(false); });
        Warning.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => { Destroy(Warning); });
        Warning.GetComponentsInChildren<Button>()[0].onClick.AddListener(() => { Destroy(Warning); });
        Warning.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => { Destroy(Warning); });
        Warning.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => {  FindObjectOfType<MainMenu>().currentw=0; });
        Warning.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => {  FindObjectOfType<MainMenu>().Put(0); });
        Warning.GetComponentsInChildren<Button>()[0].onClick.AddListener(() => { FindObjectOfType<MainMenu>().Put(2); });
        Warning.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => { FindObjectOfType<MainMenu>().Put(2); });


    }

    /// <summary>
    /// Hides the revealed panels and restores the main view so the next session starts from a clean
    /// layout.
    /// </summary>
    private void OnDisable()
    {
        foreach (GameObject g in ToHide)
        {
            g.SetActive(false);
            Masquer();
        }
        main.SetActive(true);
    }

    /// <summary>
    /// True if the "bought" flag equals 1 for any deck key at indices 1 to 7. Index 0 is not
    /// checked. The result decides whether ads are skipped.
    /// </summary>
    private bool Apaye()
    {
        return PlayerPrefs.GetInt("bought" + sp.keysofdecks[1].key, 0) == 1
            || PlayerPrefs.GetInt("bought" + sp.keysofdecks[2].key, 0) == 1
            || PlayerPrefs.GetInt("bought" + sp.keysofdecks[3].key, 0) == 1
             || PlayerPrefs.GetInt("bought" + sp.keysofdecks[4].key, 0) == 1
             || PlayerPrefs.GetInt("bought" + sp.keysofdecks[5].key, 0) == 1
             || PlayerPrefs.GetInt("bought" + sp.keysofdecks[6].key, 0) == 1
             || PlayerPrefs.GetInt("bought" + sp.keysofdecks[7].key, 0) == 1;
    }

}
