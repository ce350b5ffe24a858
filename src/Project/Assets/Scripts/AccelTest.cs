/*
 * Serializable container for per-level integer limits and a speed value.
 */
using UnityEngine;

[System.Serializable]
public class AELevelData
{
    public int max;
    public int target;
    public int range;
    public float speed;
    LeanTweenType type;
}
