/*
 * Opens one fixed Twitter profile in the default browser when a button calls OnClick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GoToUrltwitterGC : MonoBehaviour {
    public void OnClick()
    {
        
           Application.OpenURL ("https://twitter.com/CalbeRen");
        
    }
}
