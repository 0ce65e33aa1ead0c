/*
 * Runs a tower that box-casts 50 units every frame, to the right for typeOfTower 0 and to the left
 * otherwise. It fires a bullet at the first hit within 5 units, at most once every 2 seconds. The
 * hit field is written in Update and read by atk in the same frame. A self-rescheduling BuffHealth
 * spawns skill effects at three points and, for type 0, buffs the player's health.
 */
using UnityEngine;

public class Skill2Thrall : MonoBehaviour {

    public Transform pointAttack;
    public Transform[] cot;//Vị trí để tạo skill
    GameObject _Player;

    public int DamageBuff;

    RaycastHit2D hit;
    LayerMask LayerMask1, LayerMask2;
    float distance;
    float current_time;
    int damageTower;
    public int typeOfTower;
    // Use this for initialization
    void Start () {
        // Each mask is the inverse of the listed layers, so the cast skips those layers and can
        // hit any other.
        LayerMask1 = ~((1 << LayerMask.NameToLayer("Unit"))| (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("MyHouse")));
        LayerMask2 = ~((1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("MonsterHouse")));
        _Player= GameObject.FindGameObjectWithTag("Player");
        Invoke("BuffHealth", 1);

        damageTower = 200;
	}
	
	// Update is called once per frame
	void Update () {
        if (!GameManager.isWin && !GameManager.isLose && !GameManager.isStop)
        {
           
            // The timer keeps running while no target is in range, so once it passes 2 the next
            // target that comes in range is shot at once.
            current_time += Time.deltaTime;
            if (typeOfTower == 0)
            {
                hit = Physics2D.BoxCast(transform.position, new Vector2(0.1f, 5), 0, Vector2.right, 50, LayerMask1);
            }
            else
            {
                hit = Physics2D.BoxCast(transform.position, new Vector2(0.1f, 5), 0, -Vector2.right, 50, LayerMask2);
            }
        if (hit.collider != null)
        {
            distance = Vector3.Distance(hit.collider.transform.position, transform.position);
                if (distance < 5)
                {
                    atk();
                }
            }
            }
    }
    void atk()
    {
        if (current_time > 2)
        {
            // Aims 0.3 above the target's pivot. The vector is not normalized, so the force grows
            // with distance: direction (3, 0.3) gives an angle of about 5.7 degrees and a force of
            // (1200, 120).
            Vector3 direction = hit.collider.transform.position + new Vector3(0, 0.3f, 0) - pointAttack.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            if (typeOfTower == 0)
            {
                GameObject bullet = Instantiate(Resources.Load("GamePlay/bulletTower"), pointAttack.position, Quaternion.Euler(0, 0, angle)) as GameObject;

                bullet.GetComponent<BulletController>().damageBl = damageTower;
                bullet.GetComponent<Rigidbody2D>().AddForce(direction * 400);
            }
            else
            {
                GameObject bullet = Instantiate(Resources.Load("GamePlay/bulletTowerEnemy"), pointAttack.position, Quaternion.Euler(0, 0, angle)) as GameObject;

                bullet.GetComponent<BulletController>().damageBl = damageTower;
                bullet.GetComponent<Rigidbody2D>().AddForce(direction * 400);
            }
            current_time = 0;
        }
    }
    /// <summary>
    /// First runs 1 second after Start, then every 3 seconds by re-invoking itself, without
    /// checking the win, lose or stop flags. cot needs at least three entries.
    /// </summary>
    void BuffHealth()
    {
        for (int i = 0; i < 3; i++)
        {
            Instantiate(Resources.Load("Menu/skill4YU"), cot[i].position, Quaternion.identity);
        }
        if (typeOfTower == 0)
        {
            _Player.GetComponent<PlayerController>().BuffHealth(DamageBuff);
        }
        Invoke("BuffHealth",3);
    }
}
