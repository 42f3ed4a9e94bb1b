/*
 * Opens a localized quit confirmation popup over the running game. The prefab's buttons are used
 * by child order. Button 1 confirms: it closes any open ChooseWinner or Ranking, the GamePanel and
 * the popup, then returns MainMenu to page 0. Buttons 0 and 2 only close the popup.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Quit : MonoBehaviour
{
    public GameObject warning;
    public GamePanel gp;

    public void ShowPanel()
    {
        // Masquer is called once for each entry in gp.ToHide.
        foreach (GameObject go in gp.ToHide)
        {
            gp.Masquer();
        }
        GameObject g = Instantiate(warning, FindObjectOfType<Canvas>().transform);
        g.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("quit", g.GetComponentInChildren<TextMeshProUGUI>());
        // FindObjectOfType finds only active objects, so this listener is added only if that panel
        // is open when the popup appears.
        if (FindObjectOfType<ChooseWinner>() != null)
        {
            g.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => FindObjectOfType<ChooseWinner>().gameObject.SetActive(false));
        }
        if (FindObjectOfType<Ranking>() != null)
        {
            g.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => FindObjectOfType<Ranking>().gameObject.SetActive(false));
        }
        g.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => FindObjectOfType<GamePanel>().gameObject.SetActive(false));
        g.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => Destroy(g));
        // Listeners run in the order added, so currentw is reset to 0 before Put(0) shows the
        // first page.
        g.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => {
            FindObjectOfType<MainMenu>().currentw = 0;
        });

        g.GetComponentsInChildren<Button>()[1].onClick.AddListener(() => FindObjectOfType<MainMenu>().Put(0));
        g.GetComponentsInChildren<Button>()[0].onClick.AddListener(() => Destroy(g));
        g.GetComponentsInChildren<Button>()[2].onClick.AddListener(() => Destroy(g));
    }


}
