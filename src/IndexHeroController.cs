/*
 * Attaches two public integers, indexType and indexrandomHero, to its game object.
 */
using UnityEngine;

public class IndexHeroController : MonoBehaviour {
    public int indexType;
    public int indexrandomHero;
}
