/*
 * Animates one falling fort fragment. Start picks a sprite from the current stage, gives the
 * fragment a random size, spins it forever and sends it along a short curved path down and to the
 * left. When that path ends, ContinueMove slides it further left while FadeOut lowers its alpha,
 * and DeleteStone destroys it when the slide finishes.
 */
using System;
using UnityEngine;
using DG;
using DG.Tweening;
public class StoneDropController : MonoBehaviour
{
    /// <summary>
    /// Holds the two path points for DOPath: index 0 is the bend of the curve and index 1 is where
    /// the fall ends.
    /// </summary>
    Vector3[] posAttack = new Vector3[2];
    float randomScale;

    int idMap;
    string[] nameSprite = {"fort_piece2","fort_piece2","fort_piece2_1","fort_piece2_1","fort_piece2_3","fort_piece2_3"};
    public tk2dSprite sprite;
    void Start()
    {
        alpha = 1f;

        if(GameManager.isEndless == false)
        {
            // Integer division groups stages in tens. For example, stage 23 gives idMap 2, which
            // selects "fort_piece2_1"; idMap 6 or more matches no case and keeps the sprite
            // already assigned.
            idMap = GameManager.stage /10;
        }else
        {
            idMap = GameManager.stageEndless /10;
        }
        
        switch(idMap)
        {
            case 0:
                sprite.SetSprite(nameSprite[idMap]);
                break;
            case 1:
                sprite.SetSprite(nameSprite[idMap]);
                break;
            case 2:
                sprite.SetSprite(nameSprite[idMap]);
                break;
            case 3:
                sprite.SetSprite(nameSprite[idMap]);
                break;
            case 4:
                sprite.SetSprite(nameSprite[idMap]);
                break;
            case 5:
                sprite.SetSprite(nameSprite[idMap]);
                break;
        }

        randomScale = UnityEngine.Random.Range(0.7f, 1f);
        transform.localScale = new Vector3(randomScale, randomScale, randomScale);

        posAttack[1] = transform.position + new Vector3(UnityEngine.Random.Range(-3.6f,-3f), UnityEngine.Random.Range(-3.3f,-3f),0);
        posAttack[0] = new Vector3((posAttack[1].x+transform.position.x)/2, transform.position.y+0.3f, 0);

        transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        // SetSpeedBased makes 8 a speed in units per second, not a duration, so larger random
        // offsets take longer.
        transform.DOPath(posAttack,8f,PathType.CatmullRom,PathMode.TopDown2D,10,null).SetLookAt(0.01f).SetEase(Ease.Linear).SetSpeedBased(true).OnComplete(ContinueMove);
    }
    private void ContinueMove()
    {
        transform.DOMoveX(transform.position.x - UnityEngine.Random.Range(3.5f, 5f), 2f).SetEase(Ease.Linear).SetSpeedBased(true).OnComplete(DeleteStone);
        FadeOut();
    }
    float alpha;
    /// <summary>
    /// Calls itself again every 0.1 s with no stop condition. Each call takes 0.05 off alpha, so
    /// alpha reaches 0 after 20 calls (2 s), and the loop ends only when the object is destroyed.
    /// </summary>
    void FadeOut()
    {
        alpha -= 0.05f;
        Invoke("FadeOut", 0.1f);
        sprite.color = new Color(1, 1, 1, alpha);
    }
    void DeleteStone()
    {
        Destroy(gameObject);
    }
}
