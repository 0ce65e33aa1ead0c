using UnityEngine;
using UnityEngine.UI;
using FyberPlugin;
using DG;
using DG.Tweening;
/// <summary>
/// Copies the inspector sorting layer and order onto the TrailRenderer, which has no sorting fields
/// of its own in the inspector; requires a TrailRenderer on this object.
/// </summary>
public class SortingLayer : MonoBehaviour
{
    public string nameLayer;
    public int sort;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<TrailRenderer>().sortingLayerName = nameLayer;
        gameObject.GetComponent<TrailRenderer>().sortingOrder = sort;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
