/*
 * Holds Inspector-assigned buttons, images, children and team-name labels for the winner screen;
 * no behavior.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChooseWinner : MonoBehaviour
{
    public List<GameObject> Children;
    public List<Button> Buttons;
    public List<Image> Grenouilles;
    public List<TextMeshProUGUI> teamnames;
}
