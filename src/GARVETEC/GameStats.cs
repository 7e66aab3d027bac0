namespace GARVETEC
{
	/// <summary>
	/// What one run achieved.
	/// </summary>
	public class GameStats
	{
		public float DistanceTravelled;
		public int HoneyDropsCollected;
		public int Score;
	}
}
