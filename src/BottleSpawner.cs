using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Spawn the random bottles based on the no provided by the game level config
/// </summary>
public class BottleSpawner : MonoBehaviour
{
    //no of bottles available in the game
    public GameObject[] Bottles;
    public GameObject BombBottle;
    public GameObject SodaBottle;
    int bottleno;
    float timer;
    //2 seconds to spawn the next bottle
    float delayTimer = 2;

    //reference to each bottle spawned in the game (to clear this setup for the next level)
    public List<GameObject> SpawnedBottles = new List<GameObject>();

    //random array of bottle no to spawn in the level
    int[] BottleNoArr;

    public LevelConfig.BottleMovement bottledir;
    //no of bottle spawned (for bomb and soda bottle check)
    int BottleCount;

    //to check if bottle spawned is bomb
    public int BombCount;
    //to check if bottle spawned is soda
    public int SodaBottleCount;

    /// <summary>
    /// Called at level start; clears the previous level's bottles first and waits one full delay
    /// before the first spawn.
    /// </summary>
    public void init()
    {
        ClearAllbottles();
        timer = delayTimer;
        //get the array of bottles to spawn for the current level no
        BottleNoArr = GameDataController.instance.GetBottleTypesForCurrLevel();
    }

    //set bottle direction for current level no
    public void SetBottleDir()
    {
        bottledir = GameDataController.instance.GetBottleDirForCurrLevel();
    }

    //destroys all bottle spawned (when game finish/restart)
    public void ClearAllbottles()
    {
        // Walks backwards so RemoveAt never shifts an index still to be visited.
        for (int i = SpawnedBottles.Count -1; i >= 0; i--)
        {
            GameObject Bottle = SpawnedBottles[i];
            SpawnedBottles.RemoveAt(i);
            Destroy(Bottle);
        }
        SpawnedBottles.Clear();
    }

    // Spawn Bottles dynamically 
    void Update()
    {
        // Spawning is paused whenever the controller's ShouldStart flag is false, and the timer is
        // not advanced then.
        if(GameDataController.instance.ShouldStart == true)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                Vector3 Pos = Vector3.zero;
                if(bottledir == LevelConfig.BottleMovement.Normal)
                {
                    // Integer Random.Range excludes the max, so x is one of -6..7.
                    Pos = new Vector3(Random.Range(-6, 8), transform.position.y, transform.position.z);
                }
                else if (bottledir == LevelConfig.BottleMovement.LeftToRight)
                {
                    // Integer overload, so the height is a whole number from 3 to 18.
                    Pos = new Vector3(transform.position.x, Random.Range(3, 19), transform.position.z);
                }
                else if (bottledir == LevelConfig.BottleMovement.RightToLeft)
                {
                    // Fixed x of 11 with the same 3..18 heights, so these bottles enter from the
                    // right.
                    Pos = new Vector3(11, Random.Range(3, 19), transform.position.z);
                }
                else if(bottledir == LevelConfig.BottleMovement.OnRoad)
                {
                    Pos = new Vector3(Random.Range(-6, 8), transform.position.y, transform.position.z);
                }
                else if (bottledir == LevelConfig.BottleMovement.YaxRotation)
                {
                    Pos = new Vector3(Random.Range(-6, 8), transform.position.y, transform.position.z);
                }
                else
                {
                    // Only RollTopDown reaches this branch; the float overload gives a continuous
                    // x from -9 to 6.5 inclusive.
                    Pos = new Vector3(Random.Range(-9f, 6.5f), transform.position.y, transform.position.z);
                }
                BottleCount++;
                // Bomb is checked before soda, so if BombCount equals SodaBottleCount only bombs
                // spawn and the counter never resets.
                if (BottleCount == BombCount)   // if bodle count is equal to (% of) bomb bottle count spawn a bomb
                {
                    GameObject bb = Instantiate(BombBottle, Pos, transform.rotation);
                    SpawnedBottles.Add(bb);

                    if(bottledir == LevelConfig.BottleMovement.RollTopDown)
                    {
                        bb.transform.eulerAngles = new Vector3(bb.transform.eulerAngles.x, bb.transform.eulerAngles.y,90);
                    }

                }
                else if (BottleCount == SodaBottleCount)  // if bodle count is equal to (% of) soda bottle count spawn a soda bottle
                {
                    GameObject bb = Instantiate(SodaBottle, Pos, transform.rotation);
                    SpawnedBottles.Add(bb);
                    // Only the soda spawn resets the counter, so the bomb/soda cycle repeats every
                    // SodaBottleCount bottles; with SodaBottleCount 5 and BombCount 3 the fifth
                    // bottle is soda and the third is a bomb.
                    BottleCount = 0;

                    if (bottledir == LevelConfig.BottleMovement.RollTopDown)
                    {
                        bb.transform.eulerAngles = new Vector3(bb.transform.eulerAngles.x, bb.transform.eulerAngles.y, 90);
                    }
                }
                else  // else instantiate a random no from the bottles array
                {
                    // Picks an index into the level's BottleTypes, whose values in turn index
                    // Bottles; both must be in range.
                    bottleno = Random.Range(0, BottleNoArr.Length);
                    GameObject bb = Instantiate(Bottles[BottleNoArr[bottleno]], Pos, transform.rotation);
                    SpawnedBottles.Add(bb);

                    if (bottledir == LevelConfig.BottleMovement.RollTopDown)
                    {
                        bb.transform.eulerAngles = new Vector3(bb.transform.eulerAngles.x, bb.transform.eulerAngles.y, 90);
                    }
                }
                // Reset after every spawn, so bottles appear once every delayTimer seconds.
                timer = delayTimer;
            }
        }
    }
}
