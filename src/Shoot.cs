/*
 * Fires bullets on player input. inst checks the game state and then fires either one bullet or a
 * timed burst, depending on the selected cannon. A burst runs by FireContinuously rescheduling
 * itself with Invoke, and the calls share ContinousCount and IsContinousFiring. FireaBullet spawns
 * each projectile and stops shooting for the level once the bullet limit is reached.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

    public static Shoot instanceShoot;
    public GameObject bullet;
    public bool fireContinous;
    public bool IsContinousFiring;
    public int BulletMaxCount;
    /// <summary>
    /// -1 means no shot of the current burst has been fired yet.
    /// </summary>
    public int ContinousCount = -1;
	
    public void inst()
    {
        // The idle timer resets on every input, even when firing is then blocked.
        GameDataController.instance.RestIdealTimer();
        if (!GameDataController.instance.ShouldStart)
            return;

        if (IsContinousFiring)
            return;

        if (UIController.Instance.CanonCurrIndex == 2)
        {
            BulletMaxCount = 2;
        }

        if (UIController.Instance.CanonCurrIndex == 3)
        {
            BulletMaxCount = 3;
        }


        if (UIController.Instance.CanonCurrIndex == 2 || UIController.Instance.CanonCurrIndex == 3)
        {
            fireContinous = true;
        }
        else
        {
            fireContinous = false;
        }

        if (fireContinous)
        {
            FireContinuously();
        }
        else
        {
            FireaBullet();
        }
       
    }

    public void FireContinuously()
    {
        // With BulletMaxCount 3, shots go at 0, 0.1 and 0.2 seconds, and the fourth call ends the
        // burst and counts just one bullet.
        if (ContinousCount +1 < BulletMaxCount)
        {
            IsContinousFiring = true;
            // This is scheduled before firing so that FireaBullet can cancel it when bullets run
            // out.
            Invoke("FireContinuously", 0.1f);
            ContinousCount++;
            FireaBullet();
        }
        else
        {
            IsContinousFiring = false;
            CancelInvoke("FireContinuously");
            GameDataController.instance.BulletCount++;
            UIController.Instance.UpdateBulletsInfo(GameDataController.instance.BulletCount);
            ContinousCount = -1;
            GameDataController.instance.CheckIfLevelFinished();
        }
    }

    public void FireaBullet()
    {
        // For example, with a limit of 10 and 9 used, one more fires, and the next press ends
        // shooting instead.
        if (GameDataController.instance.BulletCount+1 <= GameDataController.instance.GetMaxBulletsForCurrLevel())
        {
            Instantiate(bullet, transform.position, transform.rotation);
            AudioManager.instance.FireSound();
            if (!fireContinous)
            {
                GameDataController.instance.BulletCount++;
            }
            UIController.Instance.UpdateBulletsInfo(GameDataController.instance.BulletCount);
        }
        else
        {
            
            ContinousCount = -1;
            CancelInvoke("FireContinuously");
            IsContinousFiring = false;
            GameDataController.instance.CalculateLevelFinshStats();
            GameDataController.instance.ShouldStart = false;
        }
    }

}
