using UnityEngine;
/// <summary>
/// Game level config with bottles, no. of bullets, direction of the bottle movement, the speed of the bullet, some extra ranking logic for
/// medals and the background of the level etc.
/// </summary>
[System.Serializable]
public class LevelConfig 
{
    public int[] BottleTypes;
    public int MaxBullets;
    public int BottlesToHit;
    /// <summary>
    /// Bullet-count thresholds for gold and silver; at least 3 entries are required.
    /// </summary>
    public int[] Rankings;
    /// <summary>
    /// RollTopDown bottles are spawned rotated 90 degrees around z.
    /// </summary>
    public enum BottleMovement { Normal,LeftToRight,RightToLeft,RollTopDown,OnRoad,YaxRotation}
    public BottleMovement BottleDirection;
    public float BottleSpeed;
    /// <summary>
    /// Index into GameDataController.Allbgs.
    /// </summary>
    public int BGIndex;
}

/// <summary>
/// Diamonds needed for each cannon
/// </summary>
[System.Serializable]
public class CanonConfig
{
    /// <summary>
    /// Diamond cost per cannon, indexed by cannon number.
    /// </summary>
    public int[] NoOfDiamonds;
}
