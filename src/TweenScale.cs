using UnityEngine;

/// <summary>
/// Pulses the scale between from and to while enabled (the check-in day that can be claimed).
/// </summary>
public class TweenScale : MonoBehaviour
{
    public Vector3 from = new Vector3(1, 1, 1);
    public Vector3 to = new Vector3(1.1f, 1.1f, 1.1f);
    //一次放大或缩小的时间
    public float duration = 0.5f;

    private float time;

    void Update()
    {
        time += Time.deltaTime;
        transform.localScale = Vector3.Lerp(from, to, Mathf.PingPong(time, duration) / duration);
    }
}
