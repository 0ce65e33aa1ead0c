/*
 * After five seconds, replaces this object with an enemy loaded from Resources at the same x and
 * y=-2, and registers it in GameManager.Enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(InstancePhoenixchild());
    }
    IEnumerator InstancePhoenixchild()
    {
        yield return new WaitForSeconds(5);
        GameObject enemy = Instantiate(Resources.Load<GameObject>("Enemy/27"), new Vector3(transform.position.x, -2, 0), Quaternion.identity);
        GameManager.Enemy.Add(enemy);
        // The egg destroys itself only after the new enemy has been registered.
        Destroy(gameObject);
    }
}
