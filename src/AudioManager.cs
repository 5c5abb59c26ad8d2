using UnityEngine;
/// <summary>
/// Plays the game's sounds through one AudioSource, unless the player has muted them
/// </summary>
public class AudioManager : MonoBehaviour {

    public static AudioManager instance;
    public AudioSource audioSource;
    public AudioClip FireClip;
    //crack clips indexed by DataConstants.Neck_Sound and DataConstants.Body_Sound
    public AudioClip[] BottleCrackClips;
    public AudioClip BombBlastClip;

    private void Awake()
    {
        instance = this;
    }

    public void FireSound()
    {
        PlaySound(FireClip);
    }

    public void BottleCrackSound(int SoundNo)
    {
        PlaySound(BottleCrackClips[SoundNo]);
    }

    public void BombblastSound()
    {
        PlaySound(BombBlastClip);
    }

    // Silent while the saved mute flag (set by UIController.MuteUnmute) is 1.
    void PlaySound(AudioClip clip)
    {
        if (PlayerPrefs.GetInt(DataConstants.ISMUTE) == 1)
            return;

        audioSource.PlayOneShot(clip);
    }
}
