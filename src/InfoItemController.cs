using UnityEngine;

/// <summary>
/// Item tile of the bag and upgrade screens. Its IndexController holds the item id; the tile is
/// drawn through its ItemInUse, as a worn item is.
/// </summary>
public class InfoItemController : MonoBehaviour
{
    public GameObject Dialog;

    void Start()
    {
        SetImage();
    }

    /// <summary>
    /// Opens the item dialog for this bag item (typeClick 0, where a worn item uses 1).
    /// </summary>
    public void OnclickItem()
    {
        Dialog.SetActive(true);
        Dialog.GetComponent<DialogItemController>().typeClick = 0;
        Dialog.GetComponent<DialogItemController>().GetInfoItem(GetComponent<IndexController>().index);
    }

    public void SetImage()
    {
        GetComponent<ItemInUse>().SetInfo(GetComponent<IndexController>().index);
    }
}
