/// <summary>
/// Static integer code sets, each with a mutable current-selection field. HackType, HackLevelType
/// and Draw1vs3Type start at zero, which matches HACK_Normal, HackLevelDisable and DrawNormal.
/// nFailed is a shared counter.
/// </summary>
public static class HackHelper
{
	public static int HACK_Normal;

	public static int HACK_AlwaysWin = 1;

	public static int HACK_AlwaysLoose = 2;

	public static int HACK_Draw = 3;

	public static int HackType;

	public static int HackLevelType;

	public static int HackLevelDisable;

	public static int HackLevel0 = 1;

	public static int HackLevel1 = 2;

	public static int Draw1vs3Type;

	public static int DrawNormal;

	public static int Draw1vs3_2 = 2;

	public static int Draw1vs3_3 = 3;

	public static int Draw1vs3_4 = 4;

	public static int nFailed;
}
