using UnityEngine;

/// <summary>
/// The enemy fort, mirror of MyHouseController: health by map with its clipped bar. Destroying it
/// wins the round. On boss stages its reward box opens when the boss dies.
/// </summary>
public class MonsterHouseController : MonoBehaviour
{
    private int idMap;
    public tk2dSprite SpriteHouse;
    public GameObject Box;
    float[] HealthfollowStage = new float[]
    {
        1000,5000,15000,40000,80000,150000
    };
    public tk2dClippedSprite clipHealthHouse;
    public float healthMaxHouse;
    private float currentHealthHouse;
    private bool isExplode;
    public GameObject _UIGamePlay;

    private void Start()
    {
        if (GameManager.isEndless == false)
        {
            idMap = GameManager.stage / 10;
        }
        else
        {
            idMap = GameManager.stageEndless / 10;
        }
        SpriteHouse.SetSprite("MonsterFort" + (idMap + 1) + "-1");
        healthMaxHouse = HealthfollowStage[idMap];
        currentHealthHouse = healthMaxHouse;
    }

    public void get_hit(int damage)
    {
        // As in MyHouseController, healthMaxHouse holds the remaining health.
        healthMaxHouse -= damage;
        clipHealthHouse.ClipRect = new Rect(clipHealthHouse.ClipRect.x - (damage / currentHealthHouse), 0, 1, 1);
        if (healthMaxHouse <= 0 && !isExplode)
        {
            isExplode = true;
            GetComponent<Collider2D>().enabled = false;
            SpriteHouse.SetSprite("MonsterFort" + (idMap + 1) + "-3");
            if (!GameManager.isWin && !GameManager.isLose)
            {
                if (GameManager.isEndless)
                {
                    _UIGamePlay.GetComponent<UIGamePlayController>().WinEndLess();
                }
                else
                {
                    _UIGamePlay.GetComponent<UIGamePlayController>().Win();
                }
            }
            Destroy(this.gameObject, 1);
        }
    }

    public void OpenBox()
    {
        Box.SetActive(true);
    }
}
