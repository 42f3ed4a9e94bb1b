/*
 * Wipes all PlayerPrefs, resetting bought, played and started flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dpp : MonoBehaviour
{
    public void DeletePP() {
        PlayerPrefs.DeleteAll();
    }
}
