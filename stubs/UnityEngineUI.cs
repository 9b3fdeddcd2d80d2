// Stand-in for Unity's scene manager and UI (UnityEngine.SceneManagement, UnityEngine.UI): the members the scripts call.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        // The scene is replaced at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName)) Engine.nextScene = sceneName;
            else Console.WriteLine($"Scene '{sceneName}' couldn't be loaded");
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite overrideSprite; }

    public class Text : Component { public string text = ""; }

    public class Button : Component
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Toggle : Component
    {
        bool on = true;
        public Action<bool> onValueChanged = delegate { };

        // A new value fires onValueChanged.
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged(value);
            }
        }
    }
}
