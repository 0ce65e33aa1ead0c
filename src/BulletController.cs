using UnityEngine;

/// <summary>
/// Projectile moved by its Rigidbody2D. On touching a target of the other side it deals damageBl
/// through the target's own hit method, then is destroyed. Bullets flying right come from the
/// player's side, bullets flying left from the enemy's; targ is the shooter, for the targets that
/// strike back.
/// </summary>
public class BulletController : MonoBehaviour
{
    public int damageBl;
    public int idPlayer;
    public GameObject targ;
    bool isHit;

    void OnTriggerEnter2D(Collider2D target)
    {
        if (isHit)
        {
            return;
        }
        isHit = true;
        if (GetComponent<Rigidbody2D>().velocity.x >= 0)
        {
            switch (target.tag)
            {
                case "Enemy":
                case "Boss":
                    target.GetComponent<EnemyController>().get_hit(damageBl, Random.Range(0, 100), idPlayer);
                    break;
                case "MonsterHouse": target.GetComponent<MonsterHouseController>().get_hit(damageBl); break;
                case "Pig": target.GetComponent<PigController>().Get_hit(); break;
                case "PlayerPVPEnemy": target.GetComponent<PlayerEnemyPVP>().get_hit(damageBl, targ); break;
                case "UnitPVPEnemy": target.GetComponent<UnitPVPEnemyController>().get_hit(damageBl); break;
                default: isHit = false; return;
            }
        }
        else
        {
            switch (target.tag)
            {
                case "Player": target.GetComponent<PlayerController>().get_hitEnemy(damageBl, targ); break;
                case "Unit": target.GetComponent<UnitController>().get_hitEnemy(damageBl); break;
                case "MyHouse": target.GetComponent<MyHouseController>().get_hit(damageBl); break;
                case "Prison": target.GetComponent<PrisonController>().get_hitEnemy(damageBl); break;
                case "PlayerPVP": target.GetComponent<PlayerPVPController>().get_hitEnemy(damageBl, targ); break;
                case "UnitPVP": target.GetComponent<UnitPVPController>().get_hitEnemy(damageBl); break;
                default: isHit = false; return;
            }
        }
        Destroy(gameObject);
    }
}
