using UnityEngine;
/// <summary>
/// Configure the level buttons (After completing a level it should disply the corresponding medal achieved else it should stay locked)
/// </summary>
public class LevelButton : MonoBehaviour {
    public GameObject[] Medals;
    public GameObject LockImage;
    public GameObject MainButt;
    public void SetLevelButtData(int MedalNo,bool IsLocked)
    {
        // Medals must hold at least 3 entries: gold, silver, bronze.
        for(int i=0;i<3;i++)
        {
            Medals[i].SetActive(false);
        }
        if(IsLocked)
        {
            LockImage.SetActive(true);
            MainButt.SetActive(false);
        }
        else
        {
            LockImage.SetActive(false);
            MainButt.SetActive(true);
            // -1 means no medal earned yet; otherwise MedalNo must be 0 to 2.
            if(MedalNo != -1)
            {
                Medals[MedalNo].SetActive(true);
            }
        }
    }

    // after clicking level butt, reset all data of game and level screen and set the set the level selected
    public void OnLevelButtClick(int levelno)
    {
        print("Level Clicked: " + levelno);
        // Reset happens before the new level number is set, so nothing from the previous level
        // carries over.
        GameDataController.instance.RestAlldata();
        GameDataController.instance.CurrentLevelNo = levelno;
        UIController.Instance.Goto_CanonSelect();
    
    }
}
