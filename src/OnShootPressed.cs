using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The Free aim: the aim runs from where the finger went down to where it is. Sliding up aims and
/// a release shoots; sliding down walks that way (the Free aim has no walk buttons).
/// </summary>
public class OnShootPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler {

	public ArrowManager arrowManager;

	private bool isDown;
	private Vector2 pressPointer;
	private RectTransform rect;

	void Awake() {
		rect = GetComponent<RectTransform>();
	}

	private Vector2 LocalPoint(PointerEventData eventData) {
		Vector2 localPointerPosition;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, eventData.enterEventCamera, out localPointerPosition);
		return localPointerPosition;
	}

	public void OnPointerDown(PointerEventData eventData) {
		if (isDown || !GameManager.CanControl()) {
			return;
		}
		isDown = true;
		pressPointer = LocalPoint(eventData);
		arrowManager.ReadyToShoot(pressPointer, pressPointer);
	}

	public void OnDrag(PointerEventData eventData) {
		if (!isDown || !GameManager.CanControl()) {
			return;
		}
		Vector2 point = LocalPoint(eventData);
		if (point.y < pressPointer.y) {
			arrowManager.EndToShoot();
			arrowManager.peopleAction.SetWalkToX(point.x > pressPointer.x);
		} else {
			arrowManager.NewDrawThink(point, pressPointer);
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		if (!isDown || !GameManager.CanControl()) {
			isDown = false;
			return;
		}
		arrowManager.GoToShoot(LocalPoint(eventData), pressPointer);
		arrowManager.EndToShoot();
		isDown = false;
	}

	public void OnPointerExit(PointerEventData eventData) {
		if (isDown && GameManager.CanControl()) {
			arrowManager.EndToShoot();
		}
		isDown = false;
	}
}
