using UnityEngine;

/// <summary>
/// Plays the game's sound effects, one clip per sound, only while the sound setting is on
/// (GameManager.key_sound == 1). Lives in the first scene and survives scene loads.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;
    public AudioSource audioSource;
    // One clip per sound, in the order of the methods below.
    public AudioClip[] clips = new AudioClip[22];

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Play(int index)
    {
        if (GameManager.key_sound == 1)
        {
            audioSource.PlayOneShot(clips[index]);
        }
    }

    public void SoundBtnAll() { Play(0); }
    public void SoundBtnTap() { Play(1); }
    public void SoundWin() { Play(2); }
    public void SoundLose() { Play(3); }
    public void SoundUpgradeSkill() { Play(4); }
    public void SoundPlayerAttack() { Play(5); }
    public void SoundPlayerAttack2() { Play(6); }
    public void SoundPlayerAttackEnd() { Play(7); }
    public void SoundPlayerAttackIronMan() { Play(8); }
    public void SoundPlayerAttackPanda() { Play(9); }
    public void SoundPlayerAttackUltraMan() { Play(10); }
    public void SoundPlayerSkillWild() { Play(11); }
    public void SoundPlayerSkillMirror() { Play(12); }
    public void SoundPlayerSkillrush1() { Play(13); }
    public void SoundPlayerSkillrush2() { Play(14); }
    public void SoundPlayerSkillHP() { Play(15); }
    public void SoundPlayerSkillGenYU1() { Play(16); }
    public void SoundPlayerSkillGenYU2() { Play(17); }
    public void SoundPlayerSkillHillmash1() { Play(18); }
    public void SoundPlayerSkillHillmash2() { Play(19); }
    public void SoundPlayerSkillSoul() { Play(20); }
    public void SoundPlayerSkillCutter1() { Play(21); }
}
