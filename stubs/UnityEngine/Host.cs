// The host's side of the engine stand-in (not engine API): loads a scene, runs frames (Start,
// Update, due Invokes, coroutines, tweens), feeds the mouse, sets the screen and resets it all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static bool loading;
        static int frame;

        /// <summary>Every component script of the scene's objects.</summary>
        internal static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>());

        /// <summary>
        /// Builds a scene as the engine loads one: objects first, then Awake and OnEnable on every
        /// active component, lowest DefaultExecutionOrder first.
        /// </summary>
        public static void LoadScene(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (MonoBehaviour b in Behaviours().OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList())
            {
                if (b.gameObject.activeInHierarchy) Enable(b);
            }
        }

        /// <summary>Registers an asset that Resources.Load finds by path.</summary>
        public static void AddAsset(string path, Object asset) => Resources.assets[path] = asset;

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Presses the mouse for the next frame; the event system's pointer-down goes to target.</summary>
        public static void Press(Vector2 position, GameObject target = null)
        {
            Input.mousePosition = position;
            Input.down = true;
            Pointer<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData()));
        }

        public static void Move(Vector2 position) => Input.mousePosition = position;

        /// <summary>Releases the mouse for the next frame; the event system's pointer-up goes to target.</summary>
        public static void Release(Vector2 position, GameObject target = null)
        {
            Input.mousePosition = position;
            Input.up = true;
            Pointer<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData()));
        }

        static void Pointer<T>(GameObject target, Action<T> call)
        {
            if (target) foreach (T handler in target.GetComponents<T>()) call(handler);
        }

        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                frame++;
                Time.time += Time.deltaTime;
                List<MonoBehaviour> behaviours = Behaviours().ToList();
                foreach (MonoBehaviour b in behaviours.Where(b => b.live && b.enabled && !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                foreach (MonoBehaviour b in behaviours.Where(b => b.live && b.enabled && b.started)) b.Call("Update");
                foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
                {
                    invokes.Remove(i);
                    if (i.owner) i.owner.Call(i.name);
                }
                foreach (Coroutine c in routines.ToList())
                {
                    if (!routines.Contains(c)) continue;
                    if (c.owner is not null && !c.owner.live) c.Stop();
                    else if (c.frame != frame && !(c.wait is YieldInstruction y && y.keepWaiting)) c.Next();
                }
                foreach (Tween t in DOTween.tweens.ToList())
                {
                    if (DOTween.tweens.Contains(t) && t.Step(Time.deltaTime)) DOTween.tweens.Remove(t);
                }
                Input.down = Input.up = false;
            }
        }

        /// <summary>Runs a routine at once up to its first yield, then on in the frames.</summary>
        internal static Coroutine Run(IEnumerator routine, MonoBehaviour owner)
        {
            var c = new Coroutine { owner = owner, routine = routine, frame = frame };
            routines.Add(c);
            c.Next();
            return c;
        }

        /// <summary>Brings each component of go and its children in step with whether it is active.</summary>
        internal static void Refresh(GameObject go)
        {
            if (loading) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (go.activeInHierarchy) Enable(b);
                else Disable(b);
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (loading || b.live || !b.enabled || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                b.Call("Awake");
            }
            if (!b.gameObject.activeInHierarchy) return;
            b.live = true;
            b.Call("OnEnable");
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.live) return;
            b.live = false;
            b.Call("OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            foreach (Component c in go ? go.Tree().SelectMany(g => g.components).ToList() : new List<Component> { (Component)obj })
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    if (b.awoken) b.Call("OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            if (!go) return;
            foreach (GameObject g in go.Tree().ToList())
            {
                objects.Remove(g);
                g.destroyed = true;
            }
            go.transform.Reparent(null);
        }

        /// <summary>Clears the scene, saved keys, assets, time, input and every pending call.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            DOTween.tweens.Clear();
            PlayerPrefs.DeleteAll();
            Resources.assets.Clear();
            Time.time = 0;
            Input.down = Input.up = false;
            Input.mousePosition = Vector3.zero;
            SetScreen(1080, 1920);
            Random.InitState(0);
        }
    }
}
