/*
 * Sets the height from width/height: a ratio of 0.46 gives 0.1 of screen height, 0.75 gives 0.17,
 * with zero width.
 */
using UnityEngine;

public class sizer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (((Screen.width * 1.0f) / Screen.height - 0.46f )/ (0.75f - 0.46f) * (0.1f - 0.03f))+0.1f)*Screen.height;
    }

}
