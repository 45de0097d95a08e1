// Stand-in for the Unity engine's UI, event system and scene manager (not the engine): texts and images hold
// their values; no UI is laid out on a screen, so no touch is over the UI and a click reaches its handler from
// the host.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult { public GameObject gameObject; }

    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
        public bool IsPointerOverGameObject(int pointerId) => false;
    }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerUpHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads a scene the host registered, at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
    }
}
