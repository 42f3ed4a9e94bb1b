/*
 * Opens the game's store page when the button is clicked. iPhone and macOS players get the App
 * Store listing, and every other platform gets the Google Play listing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GoToUrl : MonoBehaviour {
    public void OnClick()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
           Application.OpenURL ("https://itunes.apple.com/app/pro-iq/id0000000000?mt=8");
        }
        else {
            Application.OpenURL ("https://play.google.com/store/apps/details?id=com.JalteDor.QiPro");
        }
    }
}
