/*
 * Handles the player's fort for the current stage. On start it picks sprites and maximum health by
 * ten-stage band. get_hit then lowers health, shrinks a clipped health bar and swaps to damaged
 * and destroyed sprites. At zero health it calls Lose once and destroys the object a second later.
 * check turns the remaining health into a star count for the gameplay UI.
 */
using UnityEngine;

public class MyHouseController : MonoBehaviour
{
    private int idMap;
    private int Heso;
    private int currentStage;
    private int star;

    public tk2dSprite SpriteHouse;
    public tk2dSprite[] spritetrangtri;
    /// <summary>
    /// Health per band, indexed by idMap; six entries cover stages 0 to 59.
    /// </summary>
    float[] HealthfollowStage = new float[]
    {
        1000,5000,15000,40000,80000,150000
    };
    string[][] nameHouse = new string[6][] {
        new string[] {  "HeroFort1-1", "HeroFort1-2", "HeroFort1-3"  },
        new string[] {  "HeroFort2-1", "HeroFort2-2", "HeroFort2-3"  },
        new string[] {  "HeroFort3-1", "HeroFort3-2", "HeroFort3-3"  },
        new string[] {  "HeroFort4-1", "HeroFort4-2", "HeroFort4-3"  },
        new string[] {  "HeroFort5-1", "HeroFort5-2", "HeroFort5-3"  },
        new string[] {  "HeroFort6-1", "HeroFort6-2", "HeroFort6-3"  },
    };
    string[] nametrangtri = new string[]
    {
        "HeroFireBox1-1","HeroFireBox2-1","HeroFireBox3-1","HeroFireBox4-1",
        "HeroFireBox5-1","HeroFireBox6-1"
    };
    public tk2dClippedSprite clipHealthHouse;
    public float healthMaxHouse;
    private float currentHealthHouse;
    private bool isExplode;
    public GameObject _UIGamePlay;

    private void Start()
    {
        CheckUIMap();
        // This runs after CheckUIMap so the starting health is the band's value; for example,
        // stage 23 gives idMap 2 and 15000.
        currentHealthHouse = healthMaxHouse;
    }

    private void CheckUIMap()
    {
        if (GameManager.isEndless == false)
        {
            idMap = GameManager.stage / 10;
        }
        else
        {
            idMap = GameManager.stageEndless / 10;
        }

        SpriteHouse.SetSprite(nameHouse[idMap][0]);
        healthMaxHouse = HealthfollowStage[idMap];
        for (int i = 0; i < spritetrangtri.Length; i++)
        {
            spritetrangtri[i].SetSprite(nametrangtri[idMap]);
        }
    }

    public void get_hit(int damage)
    {
        healthMaxHouse -= damage;
        // Moves the bar left by the damage as a share of starting health, so 100 damage on 1000
        // moves x by 0.1.
        clipHealthHouse.ClipRect = new Rect(clipHealthHouse.ClipRect.x - (damage / currentHealthHouse), 0, 1, 1);
        if (healthMaxHouse > 0 && healthMaxHouse < 70)
        {
            SpriteHouse.SetSprite(nameHouse[idMap][1]);
        }
        else if (healthMaxHouse <= 0)
        {
            if (!isExplode)
            {
                // Set before the lose steps so further hits below zero skip them.
                isExplode = true;


                GetComponent<Collider2D>().enabled = false;
                SpriteHouse.SetSprite(nameHouse[idMap][2]);
                _UIGamePlay.GetComponent<UIGamePlayController>().Lose();
                GameManager.isLose = true;
                Destroy(this.gameObject, 1);
            }

        }
    }

    public void check()
    {
        // No damage gives 3 stars, at least half of the starting health gives 2, and below half
        // gives 1; for example, 2500 left of 5000 gives 2.
        if (healthMaxHouse == currentHealthHouse)
        {
            star = 3;
        }
        else if (healthMaxHouse < currentHealthHouse && healthMaxHouse >= currentHealthHouse * 50 / 100)
        {
            star = 2;
        }
        else if (healthMaxHouse < currentHealthHouse * 50 / 100)
        {
            star = 1;
        }
        _UIGamePlay.GetComponent<UIGamePlayController>().Stars = star;
    }
}
