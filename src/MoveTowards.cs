using UnityEngine;

/// <summary>
/// Moves its object toward target at speed units a second while enabled.
/// </summary>
public class MoveTowards : MonoBehaviour
{
    public Animator _animator;
    public Transform target;
    public float speed = 10;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
    }
}
