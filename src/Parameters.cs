/*
 * Holds the team setup: how many teams play, their names, and the option b chosen with the Boss
 * buttons. nbp is the index of the last team, so nbp+1 teams (1 to 4) show input fields filled
 * from PlayerName<k>. AddTeam, RemoveTeam and PutBoss keep the plus and minus buttons, the boss
 * section and the LocalizedText keys in step with that count. MainMenu reads InputFields, nbp, b,
 * dp and sp when it starts a game.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class Parameters : MonoBehaviour
{
    public List<TMP_InputField> InputFields;
    public GameObject BossPart;
    public LocalizedText nbjoueurtxt;
    public Button plus;
    public Button moins;
    /// <summary>
    /// Zero-based, so 3 means four teams. Hiding plus at 3 and minus at 0 keeps it between those
    /// bounds.
    /// </summary>
    public int nbp = 3;
    public List<Button> Boss;
    public LocalizedText endtext;
    public DeckPanel dp;
    public List<string> Teams;
    public int b;
    public Shop sp;
    public void Start()
    {

        int i = 0;
        plus.onClick.AddListener(AddTeam);
        moins.onClick.AddListener(RemoveTeam);
        foreach (Button but in Boss)
        {
            // Captured copy so each button passes its own index.
            int j = i;
            but.onClick.AddListener(() => PutBoss(j));
            i++;
        }
        PutBoss(0);
        // Fields up to nbp show their saved names and the rest of the four are hidden, so
        // InputFields needs four entries.
        for (int k = 0; k <= nbp; k++)
        {
            InputFields[k].transform.parent.gameObject.SetActive(true);
            InputFields[k].text = PlayerPrefs.GetString("PlayerName" + k);
        }
        for (int k = nbp + 1; k < 4; k++)
        {
            InputFields[k].transform.parent.gameObject.SetActive(false);
        }
        // Keys are built from the team count; for example, nbp 2 gives accueil_3eq and
        // accueil_3eq_bestboss_texte.
        nbjoueurtxt.ChangeKey("accueil_" + (nbp + 1) + "eq");
        if (b == 0)
        {
            endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bestboss_texte");
        }
        else
        {
            endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bossnoplay_texte");
        }
    }

    public void PutBoss(int i)
    {
        b = i;
        // The boss texts apply only with three or more teams. With one or two, the plain
        // accueil_<n>eq_texte key is used whatever b is.
        if (nbp > 1)
        {
            if (b == 0)
            {
                endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bestboss_texte");
            }
            else
            {
                endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bossnoplay_texte");
            }
        }
        else
        {
            endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_texte");
        }
        // Every button is reset to white with a grey label, then the chosen one gets an orange
        // background and a white label.
        foreach (Button but in Boss)
        {
            but.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            but.GetComponentInChildren<TextMeshProUGUI>().color = new Color(136f / 255f, 136f / 255f, 136f / 255f);
        }
        Boss[i].GetComponent<Image>().color = new Color(248f / 255f, 113f / 255f, 61f / 255f);
        Boss[i].GetComponentInChildren<TextMeshProUGUI>().color = new Color(1f, 1f, 1f);
    }



    void AddTeam()
    {
        nbp++;
        // Re-shows the container around the fields, which RemoveTeam hides when a single team is
        // left.
        InputFields[0].transform.parent.parent.gameObject.SetActive(true);
        InputFields[nbp].transform.parent.gameObject.SetActive(true);
        InputFields[nbp].text = PlayerPrefs.GetString("PlayerName" + nbp);
        moins.gameObject.SetActive(true);
        if (nbp == 3)
        {
            plus.gameObject.SetActive(false);
        }
        // The boss choice appears once there are three teams.
        if (nbp > 1)
        {
            BossPart.SetActive(true);
            if (b == 0)
            {
                endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bestboss_texte");
            }
            else
            {
                endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bossnoplay_texte");
            }
        }
        else
        {
            endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_texte");
        }
        nbjoueurtxt.ChangeKey("accueil_" + (nbp + 1) + "eq");
    }
    void RemoveTeam()
    {
        // The last field is hidden before nbp drops, while the index still points at it.
        InputFields[nbp].transform.parent.gameObject.SetActive(false);
        nbp--;
        if (nbp == 0)
        {
            moins.gameObject.SetActive(false);
            InputFields[0].transform.parent.parent.gameObject.SetActive(false);
        }
        plus.gameObject.SetActive(true);
        if (nbp > 1)
        {
            if (b == 0)
            {
                endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bestboss_texte");
            }
            else
            {
                endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_bossnoplay_texte");
            }
        }
        else
        {
            // Hiding the boss section leaves b unchanged, and LaunchGame treats two or fewer teams
            // like b being 1.
            BossPart.SetActive(false);
            endtext.ChangeKey("accueil_" + (nbp + 1) + "eq_texte");
        }
        nbjoueurtxt.ChangeKey("accueil_" + (nbp + 1) + "eq");

    }

}
