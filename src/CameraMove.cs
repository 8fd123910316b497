using UnityEngine;

/// <summary>
/// The play camera: follows the player and, while aiming, leads the view along the aim by what the
/// View setting picks (NoView none, Bigger some, Biggest more).
/// </summary>
public class CameraMove : MonoBehaviour {

	public Transform player;
	//蓄力时视角的偏移距离
	public float biggerOffset = 3f;
	public float biggestOffset = 6f;
	//跟随的速度
	public float followSpeed = 5f;

	private float baseY;
	private Vector3 offset;

	void Awake() {
		baseY = transform.position.y;
	}

	public void SetDirectPosition(float x) {
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

	public void SetOffset(float x, float y) {
		float length = Mathf.Sqrt(x * x + y * y);
		View view = PrefsUtil.GetView();
		float distance = 0;
		if (View.Bigger.Equals(view)) {
			distance = biggerOffset;
		} else if (View.Biggest.Equals(view)) {
			distance = biggestOffset;
		}
		if (length <= 0) {
			distance = 0;
			length = 1;
		}
		offset = new Vector3(distance * x / length, distance * y / length, 0);
	}

	void LateUpdate() {
		if (player == null) {
			return;
		}
		Vector3 target = new Vector3(player.position.x + offset.x, baseY + offset.y, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, target, followSpeed * Time.deltaTime);
	}
}
