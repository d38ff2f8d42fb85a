using UnityEngine;

/// <summary>
/// The jet's flight: moves it forward by Speed units a second.
/// </summary>
public class FlightSystem : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        transform.position = transform.position + transform.forward * Speed * Time.deltaTime;
    }
}
