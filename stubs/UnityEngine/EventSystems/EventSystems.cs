// Stand-in of the Unity engine (UnityEngine.EventSystems): the pointer event data and handler interfaces of uGUI;
// nothing sends pointer events here.
namespace UnityEngine.EventSystems
{
	public partial class BaseEventData
	{
		public bool used { get; private set; }
		/// <summary>
		/// Once Use is called, used stays true: this stub has no Reset to clear it, unlike Unity's
		/// event data, whose Reset sets it back to false.
		/// </summary>
		public void Use() { used = true; }
	}

	public partial class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public int pointerId { get; set; }
		public int clickCount { get; set; }
		public float clickTime { get; set; }
		public bool dragging { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public GameObject pointerEnter { get; set; }
		public Camera pressEventCamera { get; set; }
		public Camera enterEventCamera { get; set; }
		public InputButton button { get; set; }

		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
