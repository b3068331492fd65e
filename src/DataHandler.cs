/// <summary>
/// The game state that the scripts share.
/// </summary>
public class DataHandler
{
	public static bool GameOver;

	// Kept in the range 0 to 1 by CarDamageHandler.
	public static float TruckHealth = 1f;

	public static float RemainingBoost;

	public static int MusicEnabled;

	public static int ChoosenCarNo;

	// Cars 0 to 5; the last one is the special cart.
	public const int TotalCars = 6;
}
