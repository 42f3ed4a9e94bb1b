/*
 * Holds Inspector-assigned text and button references for the purchase panel; it has no behavior.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BuyPanel : MonoBehaviour
{
    public TextMeshProUGUI titre;
    public TextMeshProUGUI buy;
    public TextMeshProUGUI enigme;
    public Button b1;
    public Button b2;
    public TextMeshProUGUI premium;
}
