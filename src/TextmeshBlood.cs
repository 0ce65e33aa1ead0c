using UnityEngine;
using DG;
using DG.Tweening;
/// <summary>
/// Floating damage number: pops to 1.8x scale and back, turns red on a crit and is destroyed after 0.5 s.
/// </summary>
public class TextmeshBlood : MonoBehaviour
{
    public tk2dTextMesh texhMeshblood;
    public int Blood;
    public bool isCrit;
    private void Start()
    {
        // SetUpdate(true) runs the pop on unscaled time, so it still plays while the game is
        // paused or slowed.
        transform.DOScale(1.8f, 0.25f).SetEase(Ease.Linear).SetLoops(2,LoopType.Yoyo).SetUpdate(true);

        if (isCrit == true)
        {
            texhMeshblood.color = Color.red;
        }
        texhMeshblood.text = Blood.ToString();
        texhMeshblood.Commit();
        Destroy(gameObject,0.5f);
    }
}
