// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and
// UnityEngine.SceneManagement: the controls keep their values and fire their listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners added in code, and persistent ones as a scene file holds them (a target object, a
    /// public method's name, fixed arguments or none to take the event's own); a clone's events
    /// point their persistent calls at the clone's objects.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

        public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => (remap(p.target), p.method, p.args)).ToList();
            return copy;
        }

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var (target, method, args) in persistent.ToArray())
            {
                if (target == null) continue;
                object[] a = args.Length > 0 ? args : dynamicArgs;
                MethodInfo Find(int n) => target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == n);
                MethodInfo m = Find(a.Length);
                if (m == null && args.Length == 0) { a = new object[0]; m = Find(0); }
                if (m == null) throw new MissingMethodException(target.GetType().Name, method);
                Run(() =>
                {
                    try { m.Invoke(target, a); }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                });
            }
        }

        internal static void Run(Action a)
        {
            try { a(); } catch (Exception e) { Engine.Fail(e); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (var l in listeners.ToArray()) Run(() => l());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg)
        {
            InvokePersistent(new object[] { arg });
            foreach (var l in listeners.ToArray()) Run(() => l(arg));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// The constructor argument is ignored and the object carries no pointer data, unlike
        /// Unity's PointerEventData, which keeps its event system and fields such as position and
        /// button.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem
    {
        /// <summary>
        /// This stub always returns the same instance, unlike Unity, where current is null while no
        /// EventSystem is active.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>True while the host's pointer is over a UI object.</summary>
        public bool IsPointerOverGameObject() => Engine.PointerOverUI != null;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        /// <summary>The scene is replaced at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        /// <summary>
        /// This stub unloads nothing and just returns a new operation, unlike Unity, which unloads
        /// the given scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene) => new AsyncOperation();
        public static Scene GetActiveScene() => new Scene { name = active };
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

    public class Toggle : Selectable
    {
        bool _isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue = 0, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => _value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        string _text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public string text
        {
            get => _text;
            set { string v = value ?? ""; if (v == _text) return; _text = v; onValueChanged.Invoke(v); }
        }
    }

    /// <summary>
    /// This stub holds only the option type, unlike Unity's Dropdown, which also has options, value
    /// and onValueChanged.
    /// </summary>
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
    }
}
