using UnityEngine;
/// <summary>
/// Set up the level selection grid
/// </summary>
public class LevelSelectionManager : MonoBehaviour {

    public static LevelSelectionManager instance;
    public GameObject[] LevelButts;
    public LevelButton[] AllLevelButtons;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Setup all levels, simulaneously change the level unlocked and the medal achieved (if any)
    /// </summary>
    public void SetupLevelSelectionGrid()
    {
        // Fixed at 12 levels; AllLevelButtons must have at least 12 entries.
        for (int i=0;i<12;i++)
        {
            // Unlocked count is an index, so value 0 still opens level 0.
            if (i <= GameDataController.instance.GetLevelsUnlocked())
            {
                AllLevelButtons[i].SetLevelButtData(GameDataController.instance.GetLevelMedalAchieved(i), false);
            }
            else
            {
                AllLevelButtons[i].SetLevelButtData(-1, true);
            }
        }
    }

}
