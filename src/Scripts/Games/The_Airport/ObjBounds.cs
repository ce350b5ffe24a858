public class ObjBounds
{
	public float halfMinX, halfMaxX, fullMinX, fullMaxX, extends;

	public ObjBounds(float p_halfMinX, float p_halfMaxX, float p_fullMinX, float p_fullMaxX, float p_extends)
	{
		halfMinX = p_halfMinX;
		halfMaxX = p_halfMaxX;
		fullMinX = p_fullMinX;
		fullMaxX = p_fullMaxX;
		extends = p_extends;
	}
}
