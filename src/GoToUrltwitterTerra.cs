/*
 * Opens one fixed Twitter profile in the default browser when a button calls OnClick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GoToUrltwitterTerra : MonoBehaviour {
    public void OnClick()
    {
        
           Application.OpenURL ("https://twitter.com/Cyvilio");
        
    }
}
