/*
 * Reads team names and scores from the game panel at start, ranks up to four teams by descending
 * score and wires the share button to a screenshot coroutine. When shareenigme is set, a riddle
 * card prefab is spawned on the canvas and filled before the frame ends, so the card appears in
 * the captured image and is destroyed after the PNG is written under the persistent data path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using System.Linq;
using UnityEngine.Events;

public class ShareScript : MonoBehaviour
{
    public GameObject enigmeprefab;
    public bool shareenigme;
    public Button Shareinsta;
    string winner = string.Empty;
    string looser1 = string.Empty;
    string looser2 = string.Empty;
    string looser3 = string.Empty;
    string type = string.Empty;
    public void Start()
    {
        GamePanel g = FindObjectOfType<GamePanel>();
        // Drops the last two characters of d, so d needs at least two characters or Substring
        // throws.
        type = g.d.Substring(0, g.d.Count() - 2);
        if (g.Teams.Count > 1)
        {
            // Sorting Score by negated value puts the highest first, and its keys index Teams;
            // e.g. scores {0:3, 1:7} make team 1 the winner and team 0 next, while ties keep
            // Score's enumeration order because OrderBy is stable.
            winner = g.Teams[g.Score.OrderBy(p => -p.Value).ElementAt(0).Key];
            looser1 = g.Teams[g.Score.OrderBy(p => -p.Value).ElementAt(1).Key];
            if (g.Teams.Count > 2)
            {
                looser2 = g.Teams[g.Score.OrderBy(p => -p.Value).ElementAt(2).Key];
            }
            if (g.Teams.Count > 3)
            {
                looser3 = g.Teams[g.Score.OrderBy(p => -p.Value).ElementAt(3).Key];
            }
        }
        else
        {
            // With a single team it wins by default; an empty Teams list throws here.
            winner = g.Teams[0];
        }
        PutListener();
    }
    public void Photo()
    {
        StartCoroutine(takeScreenshotAndSave());
    }
    private IEnumerator takeScreenshotAndSave()
    {
        GameObject g=null;
        if (shareenigme)
        {
            g = Instantiate(enigmeprefab, FindObjectOfType<Canvas>().transform);
            g.GetComponent<SharePanel>().Init();

        }
        // Waiting for end of frame lets the card render before ReadPixels copies the screen.
        yield return new WaitForEndOfFrame();

        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);
        //Get Image from screen
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();
        //Convert to png
        byte[] imageBytes = screenImage.EncodeToPNG();
        Destroy(screenImage);

        //Save image to file
        string img_name = "ScreenShot.png";
        string destination_path = Application.persistentDataPath + "/" + img_name;
        // Every capture overwrites the same file name.
        File.WriteAllBytes(destination_path, imageBytes);
        shareScreenshot(destination_path);
        if (shareenigme)
        {
            Destroy(g);
        }
    }
    void shareScreenshot(string path)
    {
        Application.OpenURL("file://" + path);
    }

    public void PutListener()
    {
        Shareinsta.onClick.AddListener(() => Photo());


    }
}
