/*
 * Stand-in for the Unity engine's UI, events and scene namespaces: the components and the
 * UnityEvent that the game's scripts use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>The scene's own wiring, which RemoveAllListeners leaves in place.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            persistent.Add(call);
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in persistent.Concat(listeners).ToList())
            {
                call();
            }
        }

        internal UnityEvent Copy()
        {
            var copy = new UnityEvent();
            copy.persistent.AddRange(persistent);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Derives straight from Behaviour in this stub; Unity's Image is a MonoBehaviour by way of its
    /// Graphic base classes.
    /// </summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty in this stub, unlike Unity's SceneManager, which loads and queries scenes.
    /// </summary>
    public static class SceneManager
    {
    }
}
