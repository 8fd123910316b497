/*
 * Sends any arrow-tagged collider that enters this trigger back through its ArrowShoot.Reset.
 */
using UnityEngine;

public class OutScreen : MonoBehaviour {
  void OnTriggerEnter2D(Collider2D other)
    {
    if (other.CompareTag(Tags.Arrow))
    {
         other.GetComponent<ArrowShoot>().Reset();

    }
  }
}
