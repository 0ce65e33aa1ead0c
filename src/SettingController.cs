/*
 * Settings popup. It scales its board up from 0.1 to full size over 0.25 seconds with DOTween. It
 * places the sound and music ticks from GameManager flags and toggles those flags on click. When
 * closed, it scales back down and then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class SettingController : MonoBehaviour
{
    public GameObject board;
    public GameObject TickedSound;
    public GameObject TickedMusic;
    public Transform[] btnSound;
    public Transform[] btnMusic;

    private void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        SetTicked();
    }

    private void SetTicked()
    {
        // A flag of 0 puts the tick on the second button and any other value puts it on the first.
        // The click handlers below follow the same mapping.
        if (GameManager.key_sound == 0)
        {
            TickedSound.transform.position = btnSound[1].position;
        }
        else
        {
            TickedSound.transform.position = btnSound[0].position;
        }
        if (GameManager.key_music == 0)
        {
            TickedMusic.transform.position = btnMusic[1].position;
        }
        else
        {
            TickedMusic.transform.position = btnMusic[0].position;
        }
    }

    public void OnclickClose()
    {
        // Destroy runs in OnComplete so the shrink animation finishes before the object is
        // removed.
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(DELETE);
    }

    void DELETE()
    {
        Destroy(gameObject);
    }
    void OnclickSound()
    {
        // Flips the flag between 0 and 1 and moves the tick to match. Any nonzero flag becomes 0.
        if (GameManager.key_sound == 0)
        {
            TickedSound.transform.position = btnSound[0].position;
            GameManager.key_sound = 1;
        }
        else
        {
            TickedSound.transform.position = btnSound[1].position;
            GameManager.key_sound = 0;
        }
    }
    void OnclickMusic()
    {
        if (GameManager.key_music == 0)
        {
            TickedMusic.transform.position = btnMusic[0].position;
            GameManager.key_music = 1;
        }
        else
        {
            TickedMusic.transform.position = btnMusic[1].position;
            GameManager.key_music = 0;
        }
    }
}
