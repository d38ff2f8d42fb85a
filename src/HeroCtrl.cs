using UnityEngine;

/// <summary>
/// The robot. h and v move it; doCombat is pulsed by the equip button, and each rising edge
/// toggles whether the robot holds its weapon.
/// </summary>
public class HeroCtrl : MonoBehaviour
{
    public float h, v;
    public float speed = 5;
    public bool doFly, doCombat;
    public bool holdsWeapon;
    bool isFlying;
    bool lastCombat;
    HeroControllerExtension extension;

    public delegate void FlyingStopped();
    public static event FlyingStopped RobotFlyingStopped;

    void Awake()
    {
        extension = GetComponent<HeroControllerExtension>();
    }

    void Update()
    {
        transform.position = transform.position + new Vector3(h, 0, v) * speed * Time.deltaTime;
        if (doCombat && !lastCombat)
        {
            holdsWeapon = !holdsWeapon;
        }
        lastCombat = doCombat;
    }

    public bool PlayerState()
    {
        return isFlying;
    }

    public void StartFlying()
    {
        isFlying = true;
    }

    public void StopFlying()
    {
        if (!isFlying)
        {
            return;
        }
        isFlying = false;
        if (RobotFlyingStopped != null)
        {
            RobotFlyingStopped();
        }
        extension.Landed();
    }

    public void PickUpPerson()
    {
        extension.PickedUpPerson();
    }
}
