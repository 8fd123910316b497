/*
 * Sets up day or night scenery from the local clock hour in Awake. Away from home it randomly adds
 * rain or an overcast tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeatherManager : MonoBehaviour {

	public GameObject[] nightObjs;
	public SpriteRenderer sun;
	public GameObject water;
	public GameObject rain;

	public bool isHome = true;

	void Awake () {
		if (IsNight ()) {
			for (int i = 0; i < nightObjs.Length; i++) {
				nightObjs [i].SetActive (true);
			}
			sun.color = new Color (0.85f, 0.85f, 0.85f);
			if (water != null) {
				water.SetActive (false);
			}
			// Random.Range(0, 10) returns 0 to 9, so "> 5" succeeds 40% of the time.
			if (!isHome && Random.Range (0, 10) > 5) {
				rain.SetActive (true);
				sun.gameObject.SetActive (false);
			}
		} else {
			if (!isHome && Random.Range (0, 10) > 5) {
				sun.gameObject.SetActive (false);
				if (Random.Range (0, 10) > 5) {
					rain.SetActive (true);
				}
				for (int i = 0; i < nightObjs.Length; i++) {
					nightObjs [i].SetActive (true);
				}
				// Assumes nightObjs[0] has a SpriteRenderer and nightObjs[1] an Image.
				nightObjs [0].GetComponent<SpriteRenderer> ().color = new Color (0.4f, 0.4f, 0.8f, 0.23f);
				nightObjs [1].GetComponent<Image> ().color = new Color (0.4f, 0.4f, 0.8f, 0.12f);
			}
		}
	}

	private bool IsNight() {
		int hour = System.DateTime.Now.Hour;
		if (hour >= 5 && hour <= 17) {
			return false;
		}
		return true;
	}
}
