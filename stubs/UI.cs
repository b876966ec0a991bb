// Stand-in for the UI part of Unity's API (uGUI, TextMeshPro, the event system and scene loading)
// that the scripts in src/ call. Written from those callers, not from Unity's own code.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public void Select()
        {
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Image : Component
    {
        public Color color { get; set; }
        public Sprite sprite { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
        public UnityEngine.Color color { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scenes are not written: the name asked for is recorded and logged.
        public static string sceneAsked;

        public static void LoadScene(string sceneName)
        {
            sceneAsked = sceneName;
            Debug.Log("LoadScene: " + sceneName);
        }
    }
}
