using UnityEngine;
using System.Collections;

/// <summary>
/// On the camera: shakes it on a crash and puts it back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake camInstance;

    void Awake()
    {
        camInstance = this;
    }

    /// <summary>
    /// Moves the camera by random offsets of up to amount for duration seconds of game time.
    /// </summary>
    public void Shake(float amount, float duration)
    {
        StartCoroutine(ShakeRoutine(amount, duration));
    }

    IEnumerator ShakeRoutine(float amount, float duration)
    {
        Vector3 originalPos = transform.position;
        while (duration > 0)
        {
            transform.position = originalPos + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            duration -= Time.deltaTime;
            yield return null;
        }
        transform.position = originalPos;
    }
}
