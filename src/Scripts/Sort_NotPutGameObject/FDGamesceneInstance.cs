/*
 * A base component for game modes. It holds the character reference and declares empty virtual
 * hooks that the scene calls and each mode overrides.
 */
using UnityEngine;

public class FDGamesceneInstance : MonoBehaviour
{
    public FDCharacter m_scriptCharacter;

    private void Start()
    {

    }

    void TestUpdate()
    {
        
    }

    private void Update()
    {
    }

    public virtual void Gamescene_Update()
    {

    }

    public virtual void Gamescene_ButtonDown()
    {
    }

    public virtual void Gamescene_ButtonUp()
    {
    }

    public virtual void Gamescene_Die()
    {

    }

    public virtual void Gamescene_Score()
    {
    }

    public virtual void Gamescene_Setuplevel(bool hardreset = false)
    {
    }

    public virtual void Gamescene_Unloadlevel()
    {
    }
}
