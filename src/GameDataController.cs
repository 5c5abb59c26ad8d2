using UnityEngine;
/// <summary>
/// Manages all the data w.r.t the game. Handles the game progress and level progress
/// </summary>
public class GameDataController : MonoBehaviour {

    //Instance reference to access throughout the game
    public static GameDataController instance;

    //No of bottles availanle in the game
    public GameObject[] AllBottles;

    //info of all the levels (Bottles, bullets, bg, direction etc.)
    public LevelConfig[] levelConfigs;

    //all cannons available and locked and unlocked (IAPs for diamonds)
    public CanonConfig CanonConfig;

    //current level no
    public int CurrentLevelNo;

    //current cannon (set in level)
    public int CurrentCannon;

    //should start spawning bottles
    public bool ShouldStart;

    // no of hits
    public int NoOfHits;

    //current score of the game
    public int CurrentScore;
    //to increase the amount of bottles hit per game level
    public int ScoreToIncrease;
    //to increase the amount of score by default if player hits a soda bottle
    public int Soda_ScoreToIncrease;

    //amount of bullets fired in a level
    public int BulletCount;

    //ref to all the backgrounds available in the game
    public GameObject[] Allbgs;

    //to increase/decrease the amount of diamonds availanle in the game for soda hit
    public int DiamondToIncre_Soda;
    //to check the no of times bomb bottles are hit to finish the level
    public int BombHitCount = -1;

    /// <summary>
    /// Public fields below are set in the Inspector.
    /// </summary>
    public GameObject[] CanonsInAction;

    public float IdealTimer;

    public GameObject DummyQuad;
    public bool StopDimonds = false;
    bool shouldRunIdeal = false;
    private void Awake()
    {
        //store the instance ref
        instance = this;
        // Runs in Awake so saved defaults exist before any Start reads them.
        InitGameForFirstTime();
        Time.timeScale = 1;
    }

    
    void InitGameForFirstTime()
    {
        //initially player should have no level unlocked
        if (!PlayerPrefs.HasKey(DataConstants.LEVELSUNLOCKED))
        {
            // 0 means the first level is open, since levels with index <= this value count as
            // unlocked.
            PlayerPrefs.SetInt(DataConstants.LEVELSUNLOCKED, 0);
        }
        //player should start the game with 100 diamonds
        if (!PlayerPrefs.HasKey(DataConstants.DIAMONDS))
        {
            PlayerPrefs.SetInt(DataConstants.DIAMONDS, 100);
        }
    }
    /// <summary>
    /// Set Bg for the level
    /// </summary>
    public void SetBG()
    {
        for(int i=0;i<Allbgs.Length;i++)
        {
            Allbgs[i].SetActive(false);
        }
        // BGIndex must be a valid index into Allbgs; all others are hidden first so exactly one
        // shows.
        Allbgs[levelConfigs[CurrentLevelNo].BGIndex].SetActive(true);
    }
    //get no of diamonds available
    public int GetDiamonds()
    {
        // Defaults to 0 if the key is missing.
        return PlayerPrefs.GetInt(DataConstants.DIAMONDS);
    }
    /// <summary>
    /// Update the diamonds count
    /// </summary>
    public int UpdateDiamonds(int NoOfDiamonds)
    {
        int intialCount = GetDiamonds();
        intialCount += NoOfDiamonds;
        //Make sure diamond count not be negative
        if(intialCount <= 0)
        {
            intialCount = 0;
        }
        PlayerPrefs.SetInt(DataConstants.DIAMONDS, intialCount);
        UIController.Instance.UpdateDiamondsUI();
        return intialCount;
    }

    //Update diamond count for soda bottle
    public void UpdateDiamonds_Soda()
    {
        UpdateDiamonds(DiamondToIncre_Soda);
    }

    //reset the game data on restart/back nutton of the level
    public void RestAlldata()
    {
        CurrentScore = 0;
        BulletCount = 0;
        NoOfHits = 0;
        Time.timeScale = 1;
        // -1 means no bombs hit; the second bomb brings it to 1, the third to 2, which ends the
        // level.
        BombHitCount = -1;
        UIController.Instance.ResetAll();
        // Restarts the idle countdown after a reset.
        RestIdealTimer();
    }

    public void RestIdealTimer()
    {
        IdealTimer = 0;
        shouldRunIdeal = true;
    }

    private void Update()
    {
        if (ShouldStart)
        {
            if(shouldRunIdeal)
            {
                IdealTimer += Time.deltaTime;
                // After 40 seconds of play with no rotate input, one interstitial ad is shown,
                // then the timer stops until rotation resets it.
                if(IdealTimer >= 40)
                {
                    Debug.LogError("Static ad for ideal");
                    GoogleMobileAdsHandler.instance._ShowInterstitial();
                    shouldRunIdeal = false;
                }
            }
        }
    }
    /// <summary>
    /// Unlock new levels on successfully completing prevoius level, in the beginning player should have no level unlocked level, no of levels unlocked
    /// will be stored in the player prefs
    /// </summary>
    public int GetLevelsUnlocked()
    {
        return PlayerPrefs.GetInt(DataConstants.LEVELSUNLOCKED);
    }

    /// <summary>
    /// To Achieve the levels, player should hit no. of bottles (min no. of bottles required will be calculated based on the 
    /// level). Success of each level will be judged by gold silver and bronze medals
    /// </summary>
    public int GetLevelMedalAchieved(int levelNo)
    {
        if(!PlayerPrefs.HasKey(DataConstants.MEDALACHIEVED + levelNo))
        {
            return -1;
        }
        return PlayerPrefs.GetInt(DataConstants.MEDALACHIEVED + levelNo);
    }
    //Calculate the medals the level achieved for the current level (stats)
    public void CalculateLevelFinshStats()
    {
        UIController.Instance.Pause_Resume();
        UIController.Instance.PauseResume.SetActive(false);
        // Medals need three ranking thresholds; with fewer, the level just pauses and shows
        // neither success nor fail.
        if(levelConfigs[CurrentLevelNo].Rankings.Length < 3)
        {
            return;
        }
        if (NoOfHits >= levelConfigs[CurrentLevelNo].BottlesToHit)
        {
            print("CalculateLevelFinshStats");
            // Fewer bullets is better: at or under Rankings[0] is gold (0), up to Rankings[1]
            // silver (1), above that bronze (2).
            if (BulletCount <= levelConfigs[CurrentLevelNo].Rankings[0])
            {
                CurrentScore += 40;
                SetLevelProgress(0);
            }
            else if (BulletCount > levelConfigs[CurrentLevelNo].Rankings[0] && BulletCount <= levelConfigs[CurrentLevelNo].Rankings[1])
            {
                CurrentScore += 30;
                SetLevelProgress(1);
            }
            else if(BulletCount > levelConfigs[CurrentLevelNo].Rankings[1])
            {
                CurrentScore += 20;
                SetLevelProgress(2);
            }
        }
        else
        {
            UIController.Instance.ShowLevelFail();
        }
    }
    //Set Progress for current level
    public void SetLevelProgress(int MedalAchieved)
    {
        //If new level unlocks unlock the next level
        if(CurrentLevelNo == GetLevelsUnlocked())
        {
            int levelUnlocked = GetLevelsUnlocked();
            levelUnlocked += 1;
            // Caps progress at index 11, the last of the 12 level buttons.
            if(levelUnlocked == 12) // unlock any IAP levels for now
            {
                levelUnlocked = 11;
            }
            PlayerPrefs.SetInt(DataConstants.LEVELSUNLOCKED, levelUnlocked);
        }
        //show medal
        UIController.Instance.ShowMedals(MedalAchieved);

        //set best sccore and best medal for each level
        BestMedalLogic(MedalAchieved);
        BestScoreCalculation();

        //show the success screen
        UIController.Instance.ShowLevelSuccess(CurrentScore);
    }
    #region Getters for LevelConfig
    /// <summary>
    /// Get the game data like bullets allowed, bottles to hit, bottle directions, bottles the sequence to show, bg of the level?
    /// </summary>
    public LevelConfig.BottleMovement GetBottleDirForCurrLevel()
    {
        return levelConfigs[CurrentLevelNo].BottleDirection;
    }
    //Get the speed of the spawned bottle based on the current level
    public float GetBottleSpeedForCurrLevel()
    {
        return levelConfigs[CurrentLevelNo].BottleSpeed;
    }

    //no of bullets allowed for the current level
    public int GetMaxBulletsForCurrLevel()
    {
        return levelConfigs[CurrentLevelNo].MaxBullets;
    }
    //min no of blottles to hit for the current lvel
    public int GetBottlesToHit()
    {
        return levelConfigs[CurrentLevelNo].BottlesToHit;
    }
    //array of bottle type available in scene to spawn
    public int[] GetBottleTypesForCurrLevel()
    {
        return levelConfigs[CurrentLevelNo].BottleTypes;
    }
  
    #endregion Getters for LevelConfig

    #region #BestScoreAndMedal
    //score calculation (best score)
    void BestScoreCalculation()
    {
        // Missing key reads as 0, so any positive score becomes the first best.
        if (CurrentScore > GetBestScoreForCurrlevel())
        {
            PlayerPrefs.SetInt(DataConstants.LEVELBESTSCORE + CurrentLevelNo, CurrentScore);
        }
    }

    //medal check (best medal)
    void BestMedalLogic(int MedalAchieved)
    {
        int currLevelMedal = PlayerPrefs.GetInt(DataConstants.MEDALACHIEVED + CurrentLevelNo);
        //let gold be 0,silver be 1 and bronze be 2, so 0 < 1 < 2 => gold > silver > bronze
        if (MedalAchieved < currLevelMedal || !PlayerPrefs.HasKey(DataConstants.MEDALACHIEVED + CurrentLevelNo))
        {
            PlayerPrefs.SetInt(DataConstants.MEDALACHIEVED + CurrentLevelNo, MedalAchieved);
        }
    }
    //Get Best score for the current level
    public int GetBestScoreForCurrlevel()
    {
        return PlayerPrefs.GetInt(DataConstants.LEVELBESTSCORE + CurrentLevelNo);
    }

    #endregion BestScoreAndMedal

    // On fireing a bullet no. of bullets should increase by 1, if no more bullets availanle end the level
    public void CheckIfLevelFinished()
    {
        // Either running out of bullets or reaching the hit target ends the level.
        if (instance.BulletCount >= instance.GetMaxBulletsForCurrLevel() || instance.NoOfHits >= instance.GetBottlesToHit())
        {
            instance.CalculateLevelFinshStats();
            instance.ShouldStart = false;
        }
    }
    // if no of bombs hit the level is over
    public void BombLevelFinish()
    {
        BombHitCount +=1;
        UIController.Instance.UpdateLifes(BombHitCount,false);
        // Stats are calculated once, here, when the third bomb is hit.
        if (BombHitCount == 2)
        {
            instance.CalculateLevelFinshStats();
            instance.ShouldStart = false;
        }
    }
}
