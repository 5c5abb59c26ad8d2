/*
 * Turns the cannon about its z axis. Lrotate and Rrotate set a direction flag and restart the idle
 * timer. Each FixedUpdate then steps the angle by 2 degrees until stopRotations clears the flags,
 * and ResetRot returns it to 0.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Rotate the canon left and right
/// </summary>
public class GunRotate : MonoBehaviour {


    // Use this for initialization

    public float cannonRotspeed;
    public Text scoretext;
    public Text highscore;
    int score;
    bool left;
    bool right;
    void Start () {
        score = 0;
    }
    public void ResetRot()
    {
        left = false;
        right = false;
        
        // Both the z angle and cannonRotspeed are zeroed so the stored angle stays in step with
        // the transform.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        cannonRotspeed = 0;
    }
    public void Lrotate ()
    {
        GameDataController.instance.RestIdealTimer();
        left = true;
	}
    public void Rrotate()
    {
        GameDataController.instance.RestIdealTimer();
        right = true;
    }

    public void stopRotations()
    {
        left = false;
        right = false;
    }

    public void FixedUpdate()
    {
        if (left)
        {
            LockedRotationLeft();
        }

        if (right)
        {
            LockedRotationRight();
        }

    }

    void LockedRotationLeft()
    {
        // cannonRotspeed holds the angle itself. Clamping keeps it within ±90, so starting from 0
        // it stops at -90 after 45 ticks.
        cannonRotspeed -= 2;
        cannonRotspeed = Mathf.Clamp(cannonRotspeed, -90, 90);

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, cannonRotspeed);
    }
    void LockedRotationRight()
    {
        cannonRotspeed += 2;
        cannonRotspeed = Mathf.Clamp(cannonRotspeed, -90, 90);

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, cannonRotspeed);
    }

}
