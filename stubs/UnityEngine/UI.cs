// Stand-in for the Unity engine's UI (UnityEngine.UI), events and event systems: widgets hold their
// values; a Toggle fires onValueChanged when isOn changes and turning one on turns the others of its
// group off, and a click does not switch off a grouped one unless the group allows it, as Unity's do.
// Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position;
		public GameObject pointerDrag;
		public Camera pressEventCamera;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		/// <summary>
		/// SetNativeSize does nothing in this stub, whereas Unity's resizes the RectTransform to
		/// the sprite's pixel size.
		/// </summary>
		public void SetNativeSize() { }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class ToggleGroup : MonoBehaviour
	{
		public bool allowSwitchOff;
	}

	public class Toggle : Selectable, EventSystems.IPointerClickHandler
	{
		bool isOnValue;

		public ToggleGroup group;
		public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

		public bool isOn
		{
			get { return isOnValue; }
			set
			{
				if (isOnValue == value)
					return;
				isOnValue = value;
				if (value && group != null)
					foreach (Toggle other in Object.FindObjectsOfType<Toggle>())
						if (other != this && other.group == group)
							other.isOn = false;
				onValueChanged.Invoke(value);
			}
		}

		public void OnPointerClick(EventSystems.PointerEventData eventData)
		{
			if (interactable && !(isOn && group != null && !group.allowSwitchOff))
				isOn = !isOn;
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}

	public class LayoutElement : MonoBehaviour
	{
		public float preferredHeight;
		public float preferredWidth;
	}

	public class Shadow : MonoBehaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}

	public class Outline : Shadow { }
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>
		/// This stub ignores the rectangle and the camera, copies the screen point as the world
		/// point and always returns true; Unity casts the point through the camera onto the
		/// rectangle's plane and returns false when it misses that plane.
		/// </summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = screenPoint;
			return true;
		}
	}
}
