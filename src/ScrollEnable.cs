using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// It just re-affects the content once activated
/// </summary>
public class ScrollEnable : MonoBehaviour
{
    void OnEnable()
    {
        Size();
    }

    public void Size()
    {
        GetComponent<ScrollRect>().content.localPosition = new Vector2(GetComponent<ScrollRect>().content.localPosition.x,0);
    }
}
