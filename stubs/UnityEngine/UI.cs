// Stand-in for the Unity engine (UnityEngine): the UI (UnityEngine.UI) and its pointer events (UnityEngine.EventSystems).
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour { }

	public class PointerEventData
	{
		public PointerEventData( EventSystem eventSystem ) { }
	}

	public interface IPointerDownHandler { void OnPointerDown( PointerEventData eventData ); }

	public interface IPointerUpHandler { void OnPointerUp( PointerEventData eventData ); }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
		public void SetNativeSize() { } // no layout here: the size an image is drawn at does not exist
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable { }

	public class InputField : Selectable { }

	public class ScrollRect : UIBehaviour { }
}
