// A plain stand-in for the Unity engine's events, UI, event system and scene manager. Not the real
// engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            var calls = new UnityEvent();
            foreach (UnityAction<T0> call in listeners) calls.AddListener(() => call(arg0));
            calls.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue = 0;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => _value;
            set
            {
                _value = Math.Clamp(value, minValue, maxValue);
                // This fires on every set, even when the clamped value has not changed. Unity's
                // Slider calls its listeners only when the value actually changes.
                onValueChanged.Invoke(_value);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; internal set; }

        void OnEnable() => current = this;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => Raycast(eventData.position, raycastResults);

        /// <summary>Every active Text or Image under the point, the last drawn first.</summary>
        internal static void Raycast(Vector2 point, List<RaycastResult> results) =>
            results.AddRange(Engine.Hierarchy(true).Select(h => h.obj).Where(o => o.GetComponent<Graphic>() != null && o.transform.Holds(point))
                .Reverse().Select(o => new RaycastResult { gameObject = o }));
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public Vector2 position;
        public InputButton button;
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>At the start of the next frame every object goes and the scene is built again.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
