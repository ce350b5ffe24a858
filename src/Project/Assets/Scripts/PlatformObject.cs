using UnityEngine;

/// <summary>
/// Holds per-platform data only; Start and Update do nothing.
/// </summary>
public class PlatformObject : MonoBehaviour
{
    public GameObject spawnArea;

    public int currentNumber;

    public bool isHeightLock = false;

    public float defaultHeight;

    public MOVESTATES isMoving;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
