// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.SceneManagement (the engine is not
// rebuilt): the UI components keep their state only, nothing is drawn; LoadScene loads at the frame's end.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color;
		public RectTransform rectTransform => transform as RectTransform;
	}
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite overrideSprite; }
	public class Button : MonoBehaviour { public bool interactable = true; }
	public class Slider : MonoBehaviour { public float value; }
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { public GameObject selectedObject; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the frame's end every object but those kept by DontDestroyOnLoad goes and the scene is built.</summary>
		public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
	}
}
