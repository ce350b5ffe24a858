/*
 * Moves a transform in local space against parallaxSpeed while started. Awake stores the starting
 * local position so Reset can snap back to it, stop, and set a tilt that depends on the game mode.
 * Reset reads GameScene.instance, so that object must exist when Reset runs.
 */
using UnityEngine;

public class Parallex : MonoBehaviour
{
    public Vector3 parallaxSpeed;
    private Vector3 initialPosition;
    private bool isMoving = false;

    void Awake()
    {
        initialPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if(isMoving)
            transform.localPosition -= parallaxSpeed * Time.deltaTime;
    }

    public void StartParallax()
    {
        isMoving = true;
    }

    public void StopParallax()
    {
        isMoving = false;
    }

    public void Reset()
    {
        transform.localPosition = initialPosition;
        isMoving = false;
        
        if (GameScene.instance.GetMode() == (int)GAMEMODE.KIDS_MODE)
        {
            transform.localEulerAngles = new Vector3(0.0f, -6.0f, 0.0f);
        }
        else
        {
            transform.localEulerAngles = new Vector3(-6.65f, -11.032f, 1.0f);
        }
    }
}
