// Stand-in for the Unity engine, not its code: the UI parts and scene loading that src/ calls. See
// README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        float fill = 1;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public Image image => GetComponent<Image>();

        // A pointer's click: it reaches the listeners only while the button is shown and enabled.
        public void Click()
        {
            if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToList())
            {
                try { call(); }
                catch (Exception e) { Engine.Log(e); }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static Scene active;

        // The start program registers the code that builds each scene.
        public static void Register(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(scenes.First(s => s.Value.name == sceneName).Key);

        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { buildIndex = sceneBuildIndex };
            Engine.Load(scenes[sceneBuildIndex].build);
        }
    }
}
