// Stand-in for Unity's UnityEngine.UI and UnityEngine.EventSystems: only the members that src/, the
// example and the tests call.
using UnityEngine;

namespace UnityEngine.UI {
	public class Button : MonoBehaviour {
		public bool interactable = true;
	}

	public class Slider : MonoBehaviour {
		public float value;
	}

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IDragHandler { void OnDrag (PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp (PointerEventData eventData); }
}
