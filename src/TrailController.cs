/*
 * Counts every Enemy or Boss the trail's trigger touches, hits each one and shows the running
 * count. It also keeps a best count in progressMision[10].
 */
using UnityEngine;
using DG;
using DG.Tweening;
public class TrailController : MonoBehaviour
{
    int count;
    public tk2dTextMesh textMesh;
    private void OnEnable()
    {
        // Only the display is reset here; count keeps its value until ResetCount is called.
        textMesh.text = "0";
        textMesh.Commit();
    }
    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "Enemy" || target.gameObject.tag == "Boss")
        {
            count += 1;
            // Boss-tagged objects are read through EnemyController as well, so both tags need that
            // component.
            target.gameObject.GetComponent<EnemyController>().GetHit();
            textMesh.text = count.ToString();
            textMesh.Commit();
            // Stores a new best only when the current count reaches it, so a lower count never
            // replaces the stored one.
            if(count >= GameManager.progressMision[10])
            {
                GameManager.progressMision[10] = count;
            }
        }
    }
    public void ResetCount()
    {
        count = 0;
        transform.position = new Vector3(transform.position.x, 5, 0);
    }
}
