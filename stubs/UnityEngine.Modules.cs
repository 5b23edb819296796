// Stand-in for Unity's scene manager, UI button and TextMesh Pro text.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads only set Engine's pending index; an unknown scene name sets -1, where Unity logs an
    /// error.
    /// </summary>
    public enum LoadSceneMode { Single }

    public record struct Scene(string name, int buildIndex);

    // A load happens at the start of the next frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new(Engine.Scenes[Engine.scene].name, Engine.scene);

        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static void LoadScene(string sceneName, LoadSceneMode mode = default) =>
            LoadScene(Engine.Scenes.FindIndex(s => s.name == sceneName));
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new();
    }

    public class ButtonClickedEvent
    {
        private Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}
