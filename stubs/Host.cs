// Stand-in for the Unity engine, not the engine: the host's levers (run a frame, register a scene
// builder, queue a click, set an axis or a touch, read the GUI record, mark a template, set the
// screen size, the platform and the prefs file) and the frame loop that the player program runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One thing drawn by an OnGUI pass: Button, Box, Label or Texture, with its rect and text.</summary>
    public record GuiItem(string Kind, Rect Rect, string Text);

    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal record Call(MonoBehaviour who, string method, float due);

        internal class Routine
        {
            public MonoBehaviour who;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
            public AsyncOperation operation;
        }

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly List<string> clicks = new List<string>();
        internal static List<GuiItem> drawing = new List<GuiItem>();
        // Objects made while a scene builder runs; they wake once it returns.
        internal static List<GameObject> building;
        internal static string sceneToLoad, activeScene = "";
        internal static float time;
        static int frame;

        /// <summary>What the last frame's OnGUI pass drew, in order.</summary>
        public static IReadOnlyList<GuiItem> Gui { get; private set; } = new List<GuiItem>();
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>Where PlayerPrefs is kept; it is read again on its next use after a change.</summary>
        public static string PrefsFile { get; set; } = "playerprefs.json";
        /// <summary>Set by Application.Quit: the host's loop should end.</summary>
        public static bool Quitted { get; internal set; }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Queues a click on the button with that caption for the next frame's OnGUI pass.</summary>
        public static void Click(string caption) => clicks.Add(caption);

        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>Queues a touch for the next frame only.</summary>
        public static void Touch(TouchPhase phase, Vector2 position) => touches.Add(new Touch { phase = phase, position = position });

        /// <summary>A template (a prefab) takes no part in the frame loop; Instantiate makes live copies of it.</summary>
        public static void MarkTemplate(GameObject template) => template.template = true;

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>The live objects of the loaded scenes.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.Live).ToList();

        public static List<T> Find<T>() where T : Component => Objects.SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Drops every object and all state, as a fresh start of the player program would.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
                o.gone = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            loading.Clear();
            axes.Clear();
            touches.Clear();
            clicks.Clear();
            Physics.touching.Clear();
            Gui = new List<GuiItem>();
            sceneToLoad = null;
            activeScene = "";
            time = 0;
            Time.timeScale = 1;
            Quitted = false;
            Platform = RuntimePlatform.LinuxPlayer;
            SetScreenSize(1920, 1080);
            PlayerPrefs.Forget();
        }

        /// <summary>Runs one frame of 0.02 s with one fixed step.</summary>
        public static void RunFrame()
        {
            frame++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;

            List<Component> toStart;
            while ((toStart = LiveComponents().Where(c => !c.started).ToList()).Count > 0)
                foreach (Component component in toStart)
                    if (component.Live && !component.started)
                    {
                        component.started = true;
                        component.Receive("Start", null);
                    }

            Broadcast("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
            Broadcast("Update");

            foreach (Call call in invokes.Where(c => c.due <= time + 1e-4f).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (call.who.Live)
                    call.who.Receive(call.method, null);
            }

            routines.RemoveAll(r => r.who.Gone || r.who.destroyed);
            foreach (Routine routine in routines.ToList())
                if (routine.who.Live && routine.frame < frame &&
                    (routine.operation != null ? routine.operation.isDone : routine.resumeAt <= time + 1e-4f))
                {
                    routines.Remove(routine);
                    Resume(routine);
                }

            drawing = new List<GuiItem>();
            Broadcast("OnGUI");
            Gui = drawing;
            clicks.Clear();
            touches.Clear();

            RemoveDestroyed();
            if (sceneToLoad != null)
                LoadScene();
        }

        // Runs a coroutine to its next yield and keeps it, with what it waits for, until it ends.
        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
                return;
            routine.frame = frame;
            routine.operation = routine.body.Current as AsyncOperation;
            routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        static IEnumerable<Component> LiveComponents() =>
            objects.Where(o => o.Live).SelectMany(o => o.components).Where(c => c.Live).ToList();

        static void Broadcast(string message)
        {
            foreach (Component component in LiveComponents().Where(c => c.started))
                if (component.Live)
                    component.Receive(message, null);
        }

        static void RemoveDestroyed()
        {
            foreach (GameObject o in objects)
            {
                o.gone |= o.destroyed;
                foreach (Component component in o.components)
                    component.gone |= component.destroyed;
                o.components.RemoveAll(c => c.gone);
            }
            objects.RemoveAll(o => o.gone);
        }

        // Every object not kept by DontDestroyOnLoad goes, and the scene's builder runs; what it
        // made wakes once it returns.
        static void LoadScene()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            Action builder = scenes[name];
            foreach (GameObject o in objects)
                o.gone |= !o.kept;
            RemoveDestroyed();
            activeScene = name;
            building = new List<GameObject>();
            builder();
            List<GameObject> made = building;
            building = null;
            foreach (GameObject o in made)
                if (!o.template)
                    o.Wake();
            foreach (AsyncOperation operation in loading)
            {
                operation.progress = 1;
                operation.isDone = true;
            }
            loading.Clear();
            RemoveDestroyed();
        }
    }
}
