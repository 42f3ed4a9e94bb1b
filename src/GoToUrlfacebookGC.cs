/*
 * Opens one fixed Facebook page in the default browser when a button calls OnClick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GoToUrlfacebookGC : MonoBehaviour {
    public void OnClick()
    {
        
           Application.OpenURL ("https://www.facebook.com/galacticcampaign/");
        
    }
}
