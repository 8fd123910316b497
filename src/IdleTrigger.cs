using UnityEngine;

/// <summary>
/// A perch for one bird at a time. A bird reserves it (CanIdle, SetBird) before flying to it and
/// rests there when it arrives; the perch frees itself when that bird leaves, dies or gives up.
/// </summary>
public class IdleTrigger : MonoBehaviour {

	//等待预定的小鸟到来的最长时间
	public float maxWaitTime = 6f;

	private string birdId;
	private BaseBird idleBird;
	private float waitTime;

	public bool CanIdle() {
		return birdId == null;
	}

	public bool SetBird(string id) {
		if (!CanIdle()) {
			return false;
		}
		birdId = id;
		waitTime = maxWaitTime;
		return true;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (birdId == null || idleBird != null || !other.CompareTag(Tags.Bird)) {
			return;
		}
		BaseBird bird = other.GetComponent<BaseBird>();
		if (bird.isDead || !birdId.Equals(bird.GetBirdId())) {
			return;
		}
		bird.ToIdle();
		bird.SetIdlePoint(transform.position);
		idleBird = bird;
	}

	void FixedUpdate() {
		if (birdId == null) {
			return;
		}
		if (idleBird == null) {
			// The reserved bird has not come: it has given up.
			waitTime -= Time.deltaTime;
			if (waitTime <= 0) {
				birdId = null;
			}
		} else if (idleBird.isDead || !idleBird.isIdle || !idleBird.gameObject.activeInHierarchy) {
			birdId = null;
			idleBird = null;
		}
	}
}
