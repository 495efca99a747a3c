/// <summary>
/// Named integer codes 1 to 7 for item kinds, weapon through gloves.
/// </summary>
public static class ITEMTYPE
{
	public const int WEAPON = 1;
	public const int ARMOR = 2;
	public const int HELMET = 3;
	public const int PANTS = 4;
	public const int SHIELD = 5;
	public const int SHOES = 6;
	public const int GLOVES = 7;
}
