using UnityEngine;

/// <summary>
/// Flag or picture beside a PVP player: a country's flag sprite, or the player's own picture.
/// </summary>
public class FlagPVPController : MonoBehaviour
{
    public tk2dSprite spriteFlag;

    public void GetFlagCountry(string country, string nameLayer, int order, Vector3 scale)
    {
        Show("Flag_" + country, nameLayer, order, scale);
    }

    public void GetFlag(string id, string nameLayer, int order, Vector3 scale)
    {
        Show(id, nameLayer, order, scale);
    }

    void Show(string nameSprite, string nameLayer, int order, Vector3 scale)
    {
        spriteFlag.SetSprite(nameSprite);
        spriteFlag.sortingLayerName = nameLayer;
        spriteFlag.SortingOrder = order;
        transform.localScale = scale;
    }
}
