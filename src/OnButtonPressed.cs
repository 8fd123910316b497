using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A walk button of the Fixed aim: the player walks left or right while it is held.
/// </summary>
public class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	public PeopleAction peopleAction;
	//true:向右走 false:向左走
	public bool toRight;

	private bool isDown;

	public void OnPointerDown(PointerEventData eventData) {
		if (!GameManager.CanControl()) {
			return;
		}
		isDown = true;
		peopleAction.SetWalkToX(toRight);
	}

	public void OnPointerUp(PointerEventData eventData) {
		StopWalk();
	}

	public void OnPointerExit(PointerEventData eventData) {
		StopWalk();
	}

	private void StopWalk() {
		if (isDown && peopleAction.GetState() == 1) {
			peopleAction.SetState(0);
		}
		isDown = false;
	}
}
