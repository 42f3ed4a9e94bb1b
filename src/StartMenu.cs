/*
 * Shows an intro screen that hands over to the menu when clicked or automatically after five
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartMenu : MonoBehaviour
{
    public GameObject menu;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitAndClick());
    }

    private IEnumerator WaitAndClick()
    {
        yield return new WaitForSeconds(5);
        OnClick();
    }

    /// <summary>
    /// Deactivating this object also ends the pending WaitAndClick coroutine, since coroutines stop
    /// when their object is disabled.
    /// </summary>
    public void OnClick()
    {
        menu.SetActive(true);
        gameObject.SetActive(false);

    }
}
