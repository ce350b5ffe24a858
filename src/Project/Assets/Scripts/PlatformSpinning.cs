/*
 * MakeSpin starts an endless local z rotation cycle: turn to 180 degrees in one second, wait one
 * second, turn to 360, wait, and repeat. Each step schedules the next through LeanTween callbacks.
 */
using UnityEngine;

public class PlatformSpinning : MonoBehaviour
{
    public GameObject m_objectToSpin;
    public Vector3 m_vectorReset;

    // Use this for initialization
    void OnEnable()
    {

    }

    public void MakeSpin()
    {
        Rotate180();
    }

    void Rotate180()
    {
        LeanTween.rotateLocal(m_objectToSpin, new Vector3(0, 0, 180), 1).setOnComplete(Pause1);
    }

    void Pause1()
    {
        LeanTween.delayedCall(1, Rotate360);
    }

    void Rotate360()
    {
        LeanTween.rotateLocal(m_objectToSpin, new Vector3(0, 0, 360), 1).setOnComplete(Pause2);
    }

    void Pause2()
    {
        LeanTween.delayedCall(1, Rotate180);
    }
}
