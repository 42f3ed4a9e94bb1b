/*
 * Turns trans2 by 180 degrees over 0.2 seconds when trans1's anchorMin.y crosses -0.25, aiming for
 * 0 degrees above that level and 180 below it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Turner : MonoBehaviour
{
    public RectTransform trans1;
    public RectTransform trans2;
    // Update is called once per frame
    void Update()
    {
        // Only exact 0 or 180 match, so while a turn is running the angle is in between and no
        // second coroutine starts.
        if (trans2.eulerAngles.z == 180)
        {
            if (trans1.anchorMin.y > -0.25f)
            {
                    StartCoroutine(TurnDown());
            }
        }
        else if (trans2.eulerAngles.z == 0)
        {
            if (trans1.anchorMin.y < -0.25f)
            {
                StartCoroutine(TurnUp());

            }
        }
    }
    IEnumerator TurnUp()
    {
        float t = Time.time;
        while (Time.time - t < 0.2f)
        {
            // The angle climbs from 0 toward 180 as elapsed time goes from 0 to 0.2; at 0.1 s it
            // is 90.
            trans2.eulerAngles = new Vector3(0, 0, 180 * (1 - (0.2f - (Time.time - t)) / 0.2f));
            Debug.Log(180 * (1 - (0.2f - (Time.time - t)) / 0.2f));

            yield return null;
        }
        trans2.eulerAngles = new Vector3(0, 0, 180);

    }

    IEnumerator TurnDown()
    {
        float t = Time.time;
        while (Time.time - t < 0.2f)
        {
            trans2.eulerAngles = new Vector3(0, 0, 180 + 180 * (1 - (0.2f - (Time.time - t)) / 0.2f));
            yield return null;
        }
        // Ending on exactly 0 gives Update's equality check a settled value to compare against.
        trans2.eulerAngles = new Vector3(0, 0, 0);

    }
}
