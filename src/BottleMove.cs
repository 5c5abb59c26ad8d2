using UnityEngine;
/// <summary>
/// Moves a spawned bottle at the current level's speed in the level's direction, and breaks it when a bullet hits it
/// </summary>
public class BottleMove : MonoBehaviour {

    //broken bottle (ExplosionEffect and shards) put where the bottle was when it breaks
    public GameObject BrokenBottle;
    //degrees per second a YaxRotation bottle turns around y
    public float RotationSpeed = 90;

    // Update is called once per frame
    void Update () {
        // Normal, RollTopDown and OnRoad bottles fall; YaxRotation bottles fall while turning.
        Vector3 dir = Vector3.down;
        LevelConfig.BottleMovement bottledir = GameDataController.instance.GetBottleDirForCurrLevel();
        if (bottledir == LevelConfig.BottleMovement.LeftToRight)
        {
            dir = Vector3.right;
        }
        else if (bottledir == LevelConfig.BottleMovement.RightToLeft)
        {
            dir = Vector3.left;
        }
        else if (bottledir == LevelConfig.BottleMovement.YaxRotation)
        {
            transform.Rotate(0, RotationSpeed * Time.deltaTime, 0);
        }
        transform.position += dir * GameDataController.instance.GetBottleSpeedForCurrLevel() * Time.deltaTime;
    }

    //replace the bottle with its broken bottle
    public void BreakTheBottle()
    {
        Instantiate(BrokenBottle, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
