/*
 * Spins about z at 150 degrees per second, set from total elapsed time.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{

    void Update()
    {
        transform.localEulerAngles = new Vector3(0.0f, 0.0f, -150.0f * Time.time);
    }
}
