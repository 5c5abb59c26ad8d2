/*
 * Moves a fired projectile each frame. When its trigger hits a tagged bottle part, it breaks that
 * bottle and updates sound, score, diamonds and level progress. OnTriggerEnter turns the tag into
 * a sound id and bomb or soda flags, and BreakBottle does the shared work.
 */
using UnityEngine;

public class MoveBullet : MonoBehaviour
{
    public float bulletspeed;

    // Update is called once per frame
    void Update()
    {
        // Translate uses local axes, so the bullet travels along its own up direction at
        // bulletspeed units per second.
        transform.Translate(0f, bulletspeed * Time.deltaTime, 0f);

    }



    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Neck")
        {
            BreakBottle(col.gameObject, DataConstants.Neck_Sound,false,false);
        }
        else if (col.gameObject.tag == "Body")
        {
            BreakBottle(col.gameObject, DataConstants.Body_Sound, false, false);
        }
        else if (col.gameObject.tag == "Bomb")
        {
            BreakBottle(col.gameObject, DataConstants.Body_Sound,true, false);
        }
        else if (col.gameObject.tag == "Soda")
        {
            BreakBottle(col.gameObject, DataConstants.Neck_Sound, false, true);
        }
    }



    void BreakBottle(GameObject bottle,int BootleBreakSound, bool isBomb, bool IsSoda)
    {
        // If the parent has no BottleMove, the hit changes nothing, and the bullet is not
        // destroyed either.
        if(!bottle.transform.parent.GetComponent<BottleMove>())
            return;

        bottle.transform.parent.GetComponent<BottleMove>().BreakTheBottle();


        if (isBomb)
            AudioManager.instance.BombblastSound();
        else
            AudioManager.instance.BottleCrackSound(BootleBreakSound);

        if (IsSoda)
            GameDataController.instance.UpdateDiamonds_Soda();

        // Bomb hits add no hit and no score; they go to BombLevelFinish instead.
        if(!isBomb)
        {
            GameDataController.instance.NoOfHits++;
            UIController.Instance.UpdateBottlesInfo(GameDataController.instance.NoOfHits);
            UIController.Instance.UpdateScore(IsSoda);
        }
        else
            GameDataController.instance.BombLevelFinish();

        GameDataController.instance.CheckIfLevelFinished();

        // With cannon 1 the bullet is kept, so it can break further bottles along its path.
        if (UIController.Instance.CanonCurrIndex != 1)
        {
            DestroyBullet();
        }
    }

    void DestroyBullet()
    {
        Destroy(this.gameObject);
    }
}
