/*
 * Attaches a single public integer index to its game object.
 */
using UnityEngine;

public class IndexController : MonoBehaviour {
    public int index;
}
