// Stand-in de Unity : l'interface (UnityEngine.UI), l'événement de clic (UnityEngine.EventSystems) et les scènes
// (UnityEngine.SceneManagement). Rien n'est affiché : les textes, images et tailles sont gardés pour l'hôte.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data?.name; } }

        // Faux pour un objet détruit ou une scène déchargée
        public bool IsValid() { return m_Data != null && m_Data.loaded; }
    }

    // Le chargement a lieu à la fin de l'image
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.s_Build.FindIndex(scene => scene.name == sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static Scene GetActiveScene() { return new Scene(Engine.s_Active); }

        // Une seule scène est chargée à la fois
        public static Scene GetSceneAt(int index) { return new Scene(Engine.s_Active); }
    }
}
