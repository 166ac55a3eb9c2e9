/// <summary>
/// Ammo of the round in play (c_), and each level's starting ammo (g_), level 1 at index 0.
/// </summary>
public static class GlobalGameState
{
	public static int c_bulletCount;
	public static int c_missileCount;
	public static int[] g_bulletCount = { 60, 70, 80, 90, 100, 120 };
	public static int[] g_missileCount = { 6, 7, 8, 9, 10, 12 };
}
