/*
 * Moves a prison object left at 0.3 units per second until its x reaches 2, which calls the
 * gameplay UI's Win once. Hits through get_hitEnemy pop a floating damage number, shrink the
 * clipped health bar and, once health reaches zero, call Lose once. Movement stops after death or
 * when GameManager reports a win or a loss.
 */
using UnityEngine;

public class PrisonController : MonoBehaviour
{
    GameObject _UIGamePlay;
    private bool isDeath = false;
    private bool isWin = false;
    private float healthMax;//Máu cơ bản
    private float currentHealth;//Máu đang có
    public tk2dClippedSprite clipHealth;

    // Use this for initialization
    void Start()
    {
        _UIGamePlay = GameObject.FindGameObjectWithTag("UIGamePlay");
        healthMax = 5000f;
        currentHealth = healthMax;

    }

    // Update is called once per frame
    void Update()
    {
        if (!isDeath && !GameManager.isLose && !GameManager.isWin)
        {
            if (transform.position.x > 2)
            {
                transform.Translate(-Vector2.right * 0.3f * Time.deltaTime);
            }
            else
            {
                if (!isWin)
                {
                    isWin = true;
                    _UIGamePlay.GetComponent<UIGamePlayController>().Win();
                }

            }
        }
    }

    public void get_hitEnemy(int damage)
    {
        // healthMax is the value that is drained and tested against zero. currentHealth is only
        // set in Start, so each hit moves the bar by damage/5000; for example, 250 damage shifts
        // ClipRect.x by 0.05.
        healthMax -= damage;


        clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x - (damage / currentHealth), 0, 1, 1);
        if (!isDeath)
        {
            TextmeshBlood txtBlood = (Instantiate(Resources.Load("systemBlood"), transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1.5f, 2f), 0), Quaternion.identity) as GameObject).GetComponent<TextmeshBlood>();
            txtBlood.Blood = damage;

        }

        if (healthMax <= 0 && !isDeath)
        {
            isDeath = true;
            _UIGamePlay.GetComponent<UIGamePlayController>().Lose();

        }
    }
}
