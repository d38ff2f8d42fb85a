/*
 * Handles the pickup trigger. The first Player collider to enter shows finalSpot, hides the second
 * child's skinned mesh and the map marker, and raises OnPickingPosition.
 */
using UnityEngine;

public class PickUpHandler : MonoBehaviour
{
    public GameObject finalSpot;
    public GameObject mapPoint;

    public delegate void PickUpPerson();
    public static event PickUpPerson OnPickingPosition;
    bool once;
    void OnTriggerEnter(Collider other)
    {
        // once ignores every later entry, even after the player leaves and enters again.
        if (other.tag.Equals("Player") && !once)
        {
            once = true;
            finalSpot.SetActive(true);
            transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
            mapPoint.SetActive(false);
            if (OnPickingPosition != null)
            {
                OnPickingPosition();
            }
        }
    }
}
