/*
 * Drives the menus and the in-level HUD as a scene-wide singleton that MoveBullet and Shoot call
 * to refresh counters and to read CanonCurrIndex. UIScreenHandler switches panels and records
 * CurrentScreen, which the pause logic checks. Level figures come from GameDataController's level
 * config at CurrentLevelNo. Cannon unlocks are stored in PlayerPrefs under DataConstants.CANON
 * plus the index, and prices come from the cannon config. Play sets up a level in a fixed order
 * and sets ShouldStart last, so firing and pausing stay blocked until setup is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds the last UIController that awoke.
    /// </summary>
    public static UIController Instance;
    /// <summary>
    /// LevelFinish has no case in UIScreenHandler, so switching to it only records CurrentScreen.
    /// </summary>
    public enum Screens { MainMenu,LevelSelect,CanonSelect,GamePlay,LevelFinish}

   
    public GameObject MainMenu;
    public GameObject LevelSelect;
    public GameObject CanonSelect;
    public GameObject Controls;
    public GameObject Butt_Play;
    public GameObject MainGameObj;
    public GameObject LevelSucces;
    public GameObject GameHeader;
    public GameObject LevelFail;
    public GameObject Help;
    public GameObject [] Canons;
    /// <summary>
    /// CanonLeft and CanonRight keep this within 0 to Canons.Length - 1. SetCanon also uses it as
    /// an index into CanonsInAction. Shoot fires bursts for 2 and 3, and MoveBullet keeps bullets
    /// alive after a hit for 1.
    /// </summary>
    public int CanonCurrIndex;
    public Text CurLelNum;
    public Text CurLelNum1;
    public Text CurLelNum2;

    public Text Score;
    public Text Best_Score;
    public Text Score_fail;
    public Text Best_Score_fail;
    public Text CurrScore;
    public GameObject PauseResume;
    public Image PauseResumeImage;
    public Sprite PauseBG;
    public Sprite ResumeBG;
    public BottleSpawner bottleSpawner;
    public GunRotate gunRotate;

    public GameObject Butt_Buy;
    public GameObject img_Loc;
    public Text Txt_Diamonds;

    public Text Diamonds_Header;
    public Text Diamonds_GamePlay;
    public Text Diamonds_CannonSelection;

    public GameObject[] MedalsInUI;


    public Image SoundImage;
    public Sprite MuteImage;
    public Sprite UnmuteImage;

    public GameObject[] Lives;
    public Text BottlesToHit;
    public Text NoofHits;

    public Text TotBullets;
    public Text CurrBullets;

    public BottleMove bottleMove;

    public GameObject DiamondsAchievedPopup;
    public GameObject OKWatchVideoPopup;
    public GameObject NoAdsAvailable;

    public Canvas MainCanvas;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        // Cannon 0 is marked unlocked on first run so that a cannon is playable; a key that
        // already exists is left unchanged.
        if (!PlayerPrefs.HasKey(DataConstants.CANON + 0))
        {
            PlayerPrefs.SetInt(DataConstants.CANON + 0, 1);
        }
        UpdateDiamondsUI();
	}

    public Screens CurrentScreen;

    /// <summary>
    /// For example, a target of 10 bottles with 3 hits shows 10 and 7.
    /// </summary>
    public void UpdateBottlesInfo(int noofhits)
    {
        BottlesToHit.text = GameDataController.instance.levelConfigs[GameDataController.instance.CurrentLevelNo].BottlesToHit.ToString();

        NoofHits.text = (GameDataController.instance.levelConfigs[GameDataController.instance.CurrentLevelNo].BottlesToHit - noofhits).ToString();
    }

    /// <summary>
    /// For example, 12 bullets allowed with 5 used shows 12 and 7.
    /// </summary>
    public void UpdateBulletsInfo(int bulletcount)
    {
        TotBullets.text = GameDataController.instance.levelConfigs[GameDataController.instance.CurrentLevelNo].MaxBullets.ToString();

        CurrBullets.text = (  GameDataController.instance.levelConfigs[GameDataController.instance.CurrentLevelNo].MaxBullets - bulletcount).ToString();
    }

    /// <summary>
    /// The L, M and N keys hide lives as if 1, 2 or 3 were lost.
    /// </summary>
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.L))
            UpdateLifes(1, false);

        if (Input.GetKeyDown(KeyCode.M))
            UpdateLifes(2, false);

        if (Input.GetKeyDown(KeyCode.N))
            UpdateLifes(3, false);
    }

    public void MuteUnmute()
    {
        // A missing key reads as 0, so the first toggle mutes. Only the flag and the icon change
        // here.
        if (PlayerPrefs.GetInt(DataConstants.ISMUTE) == 0)
        {
            PlayerPrefs.SetInt(DataConstants.ISMUTE, 1);
            SoundImage.sprite = MuteImage;
        }
        else
        {
            PlayerPrefs.SetInt(DataConstants.ISMUTE, 0);
            SoundImage.sprite = UnmuteImage;
        }
    }

    /// <summary>
    /// The same diamond count is written to the header, gameplay and cannon-selection labels.
    /// </summary>
    public void UpdateDiamondsUI()
    {
        
        Diamonds_Header.text = GameDataController.instance.GetDiamonds().ToString();
        Diamonds_GamePlay.text = GameDataController.instance.GetDiamonds().ToString();
        Diamonds_CannonSelection.text = GameDataController.instance.GetDiamonds().ToString();
    }

    public void UpdateLifes(int LivesGone,bool ShouldReset)
    {
        // Hides Lives[0] through Lives[LivesGone]. For example, 1 hides two icons. Nothing is
        // hidden when LivesGone is not below Lives.Length.
        for (int i = 0; i <= LivesGone && LivesGone < Lives.Length ; i++)
        {
            Lives[i].SetActive(false);
        }


        // Reset runs after the hiding loop, so all icons end up shown.
        if (ShouldReset)
        {
            for (int i = 0; i < Lives.Length ; i++)
            {
                Lives[i].SetActive(true);
            }
        }
    }


    public void showVideoAd()
    {
        GoogleMobileAdsHandler.instance._ShowRewardVideo();
    }


    /// <summary>
    /// Requests new ads, resets level data, then sets up labels, cannon, gun and spawner before
    /// switching to gameplay.
    /// </summary>
    public void Play()
    {

        GoogleMobileAdsHandler.instance._RequestRewardVideo();
        GoogleMobileAdsHandler.instance._RequestStaticInterstitial();
        GameDataController.instance.RestAlldata();
        GameDataController.instance.SetBG();
        // CurrentLevelNo counts from zero, so level 0 is labelled 1.
        CurLelNum.text = (GameDataController.instance.CurrentLevelNo + 1).ToString();
        CurLelNum1.text = (GameDataController.instance.CurrentLevelNo + 1).ToString();
        CurLelNum2.text = (GameDataController.instance.CurrentLevelNo + 1).ToString();
        SetCanon();

        gunRotate.ResetRot();

        bottleSpawner.init();
        UIScreenHandler(Screens.GamePlay);
        // This is set last, because Shoot.inst and Pause_Resume ignore input until it is true.
        GameDataController.instance.ShouldStart = true;
    }

    public void SetCanon()
    {
        // Exactly one cannon is left active; CanonCurrIndex must be a valid index into
        // CanonsInAction.
        for (int i = 0; i < GameDataController.instance.CanonsInAction.Length; i++)
        {
            GameDataController.instance.CanonsInAction[i].SetActive(false);
        }

        GameDataController.instance.CanonsInAction[CanonCurrIndex].SetActive(true);
    }


    public void Goto_LevelSelect() {
        // The interstitial is shown before the screen changes, and the same is done for Go_Home
        // and Retry.
        GoogleMobileAdsHandler.instance._ShowInterstitial();
        UIScreenHandler(Screens.LevelSelect);
    }

    public void Goto_CanonSelect()
    {
        UIScreenHandler(Screens.CanonSelect);
    }

    public void Go_Home()
    {

        GoogleMobileAdsHandler.instance._ShowInterstitial();
        UIScreenHandler(Screens.MainMenu);
    }

    public void Retry()
    {
        GoogleMobileAdsHandler.instance._ShowInterstitial();
        // Play also requests fresh reward and interstitial ads for the next use.
        Play();

    }

    public void exitgame()
    {

        Application.Quit();
        
    }

    public void openUrl()
    {
        Application.OpenURL("market://details?id=com.VellaRia.BottleShoot");
    }
    public void helpI()
    {
        Help.SetActive(true);
    }

    public void OkWatchVideo()
    {
        // Shows the reward video and closes the popup straight away.
        GoogleMobileAdsHandler.instance._ShowRewardVideo();
        Dismiss_WatchVideoAdPopup();

    }

    public void Dismiss_WatchVideoAdPopup()
    {
        OKWatchVideoPopup.SetActive(false);
    }

    public void ShowDiamondsReceived()
    {
        DiamondsAchievedPopup.SetActive(true);
        // Each call adds 20 diamonds and refreshes all diamond labels.
        GameDataController.instance.UpdateDiamonds(20);
        UpdateDiamondsUI();
    }

    public void DismissDiamondsAchievedPoup()
    {
        DiamondsAchievedPopup.SetActive(false);
    }

    public void ShowNoAdsAvailable()
    {
        NoAdsAvailable.SetActive(true);
        // The coroutine is started by name, so it must match DeactivateNoadsText. WaitForSeconds
        // uses scaled time, so while timeScale is 0 the text stays until time resumes.
        StartCoroutine("DeactivateNoadsText");
    }

    IEnumerator DeactivateNoadsText()
    {
        yield return new WaitForSeconds(1.0f);
        NoAdsAvailable.SetActive(false);
    }

    /// <summary>
    /// Reacts only while a level is being played and is also called by Pause_Resume. pause stops
    /// time and shows the overlay; resuming starts time again and hides it.
    /// </summary>
    void OnApplicationPause(bool pause)
    {

        // ShouldStart turns false once bullets run out, so pausing after that does nothing.
        if (CurrentScreen != Screens.GamePlay || !GameDataController.instance.ShouldStart)
            return;

        // Only the exact values 1 and 0 are changed. Any other timeScale is left as it is.
        if (pause && Time.timeScale == 1)
        {
            Time.timeScale = 0;
            PauseResumeImage.sprite = ResumeBG;
            Controls.SetActive(false);
            
        }
        else if (!pause && Time.timeScale == 0)
        {
            Time.timeScale = 1;
            PauseResumeImage.sprite = PauseBG;
            Controls.SetActive(true);
        }

        // The overlay follows pause even when timeScale was neither 1 nor 0.
        if (pause)
        {
            PauseResume.SetActive(true);
        }
        else
        {
            PauseResume.SetActive(false);
        }
    }

    public void ResetAll()
    {

        // Restores the pause icon and shows full bullet and bottle counts. UpdateLifes(0, true)
        // hides life 0 and then shows every life again.
        RestPauseButt();
        UpdateBulletsInfo(0);
        UpdateBottlesInfo(0);
        UpdateLifes(0, true);
        CurrScore.text = "0";
    }

    public void RestPauseButt()
    {
        PauseResumeImage.sprite = PauseBG;
    }

        public void Pause_Resume()
    {
        if(!GameDataController.instance.ShouldStart)
            return;

        // A timeScale of exactly 1 pauses, and any other value resumes. Both go through
        // OnApplicationPause, which acts only on the gameplay screen.
        if (Time.timeScale == 1)
        {
            OnApplicationPause(true);
        }
        else
        {
            OnApplicationPause(false);
        }
    }

    public void CanonLeft()
    {
        // Clamps at the first cannon; pressing left at 0 stays at 0.
        int index = CanonCurrIndex - 1;

        if(index < 0)
        {
            CanonCurrIndex = 0;
        }
        else
        {
            --CanonCurrIndex;
        }

        CanonShowHandler(CanonCurrIndex);
    }


    public void CanonRight()
    {
        // Clamps at the last cannon; with 4 cannons, pressing right at 3 stays at 3.
        int index = CanonCurrIndex + 1;

        if (index >= Canons.Length)
        {
            CanonCurrIndex = Canons.Length - 1;
        }
        else
        {
            ++CanonCurrIndex;
        }

        CanonShowHandler(CanonCurrIndex);
    }


    public void CanonShowHandler(int canonNo)
    {
        
        // An index that is too high leaves the previews unchanged; only the upper bound is
        // checked.
        if (canonNo >= Canons.Length)
            return;

        for (int i = 0; i < Canons.Length; i++)
        {
            Canons[i].SetActive(false);
        }

        Canons[canonNo].SetActive(true);

        // An unlocked cannon offers Play. A locked one shows the lock, the Buy button and its
        // price.
        if (CheckIfCanonIsUnlocked(canonNo))
        {
            Butt_Buy.SetActive(false);
            Butt_Play.SetActive(true);
            img_Loc.SetActive(false);
            
        }
        else
        {
            Butt_Buy.SetActive(true);
            Butt_Play.SetActive(false);
            img_Loc.SetActive(true);
            Txt_Diamonds.text = GetDiamondsForCanon(canonNo).ToString();

        }
      
    }

    public void UIScreenHandler( Screens screens)
    {
        // CurrentScreen is recorded before the panels switch, and OnApplicationPause checks it.
        CurrentScreen = screens;

        switch (screens)
        {
            case Screens.MainMenu:
                MainGameObj.SetActive(false);
                MainMenu.SetActive(true);
                LevelSelect.SetActive(false);
                CanonSelect.SetActive(false);
                LevelSucces.SetActive(false);
                GameHeader.SetActive(false);
                LevelFail.SetActive(false);
                Controls.SetActive(false);
                PauseResume.SetActive(false);
                // StopDimonds is false on every menu screen and set true only for gameplay.
                GameDataController.instance.StopDimonds = false;
                break;
            case Screens.LevelSelect:
                Help.SetActive(false);
                MainGameObj.SetActive(false);
                MainMenu.SetActive(false);
                LevelSelect.SetActive(true);
                CanonSelect.SetActive(false);
                LevelSucces.SetActive(false);
                GameHeader.SetActive(false);
                LevelFail.SetActive(false);
                Controls.SetActive(false);
                PauseResume.SetActive(false);
                GameDataController.instance.StopDimonds = false;
                // The level grid is rebuilt each time this screen opens.
                LevelSelectionManager.instance.SetupLevelSelectionGrid();
                break;
            case Screens.CanonSelect:
                MainGameObj.SetActive(false);
                MainMenu.SetActive(false);
                LevelSelect.SetActive(false);
                CanonSelect.SetActive(true);
                LevelSucces.SetActive(false);
                GameHeader.SetActive(false);
                LevelFail.SetActive(false);
                Controls.SetActive(false);
                PauseResume.SetActive(false);
                GameDataController.instance.StopDimonds = false;
                // The preview and the buy or play buttons are refreshed for the current cannon.
                CanonShowHandler(CanonCurrIndex);
                break;
            case Screens.GamePlay:
                PauseResume.SetActive(false);
                MainMenu.SetActive(false);
                LevelSelect.SetActive(false);
                CanonSelect.SetActive(false);
                MainGameObj.SetActive(true);
                LevelSucces.SetActive(false);
                GameHeader.SetActive(true);
                LevelFail.SetActive(false);
                Controls.SetActive(true);
                GameDataController.instance.StopDimonds = true;

                // The bottle direction is set each time gameplay is entered.
                bottleSpawner.SetBottleDir();
                break;
            
        }
    }

    public bool CheckIfCanonIsUnlocked(int CanonNo)
    {
        // Only a stored 1 counts as unlocked; a missing key reads as 0.
        if (PlayerPrefs.GetInt(DataConstants.CANON + CanonNo) == 1)
        {
            return true;
        }
        return false;
    }

    public int GetDiamondsForCanon(int CanonIndex)
    {
        // Cannon 0 returns -1 without reading the config.
        if (CanonIndex == 0)
        {
            return -1;
        }

        return GameDataController.instance.CanonConfig.NoOfDiamonds[CanonIndex];
    }

    public void BuyCanon()
    {
        // For example, a price of 50 with 70 diamonds unlocks the cannon and passes -50 to
        // UpdateDiamonds.
        if (GetDiamondsForCanon(CanonCurrIndex) <= GameDataController.instance.GetDiamonds())
        {
            PlayerPrefs.SetInt(DataConstants.CANON + CanonCurrIndex, 1);

            GameDataController.instance.UpdateDiamonds(-GetDiamondsForCanon(CanonCurrIndex));
            UpdateDiamondsUI();
            CanonShowHandler(CanonCurrIndex);
        }
        else
        {
            // With too few diamonds, the watch-video popup is offered instead.
            OKWatchVideoPopup.SetActive(true);
        }
    }

    public void ShowLevelFail()
    {
        Controls.SetActive(false);
        GameHeader.SetActive(false);
        LevelFail.SetActive(true);
    }   

    /// <summary>
    /// Hides the controls and header like ShowLevelFail but does not show the LevelFail panel.
    /// </summary>
    public void ShowBulletLevelFail()
    {
        Controls.SetActive(false);
        GameHeader.SetActive(false);
    }
    public void ShowLevelSuccess(int  score)
    {
        Controls.SetActive(false);
        GameHeader.SetActive(false);
        LevelSucces.SetActive(true);
        Score.text = score.ToString();
        // Adds 2 diamonds; the diamond labels are not refreshed here.
        GameDataController.instance.UpdateDiamonds(2);
        Best_Score.text = GameDataController.instance.GetBestScoreForCurrlevel().ToString();
    }

    public void UpdateScore(bool IsSoda)
    {
        // Soda hits add Soda_ScoreToIncrease; other hits add ScoreToIncrease.
        if(IsSoda)
            GameDataController.instance.CurrentScore += GameDataController.instance.Soda_ScoreToIncrease;
        else
            GameDataController.instance.CurrentScore += GameDataController.instance.ScoreToIncrease;

        CurrScore.text = GameDataController.instance.CurrentScore.ToString();
    }

    public void ShowMedals(int MedalsNo)
    {
        // Exactly one medal stays visible; MedalsNo must be a valid index into MedalsInUI.
        for (int i = 0; i < MedalsInUI.Length; i++)
        {
            MedalsInUI[i].SetActive(false);
        }

        MedalsInUI[MedalsNo].SetActive(true);
    }

    
}
