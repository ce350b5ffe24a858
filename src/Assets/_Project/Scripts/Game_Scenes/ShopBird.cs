/// <summary>
/// Per-bird shop settings: a flap animation type and a flag.
/// </summary>
[System.Serializable]
public class ShopBird
{
	public ShopBirdFlapAnimType flipAnimType;
	public bool willFlat;
}
