/*
 * Stand-in for TextMeshPro: text components that keep what they show; nothing is rendered.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    /// <summary>
    /// TMP_InputField keeps no text of its own, unlike TextMeshPro's: text reads and writes
    /// textComponent's.
    /// </summary>
    public class TMP_FontAsset : Object
    {
    }

    public enum TextAlignmentOptions
    {
        Midline = 0x1000 | 0x2
    }

    public class TMP_Text : Behaviour
    {
        public string text;
        public TMP_FontAsset font;
        public Color color = Color.white;
        public float fontSize = 36;
        public float fontSizeMax = 72;
        public bool enableAutoSizing;

        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
        public TextAlignmentOptions alignment;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public TMP_Text textComponent;
        public UnityEvent onEndEdit = new UnityEvent();

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }
    }
}
