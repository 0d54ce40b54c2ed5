namespace TimeManagerEngine
{
	/// <summary>
	/// An achievement earned by doing something a number of times, over all levels.
	/// </summary>
	public class AchievementCounted
	{
		public AchievementType AchievementType;
		public int Count;
		public bool Taked;

		/// <summary>
		/// How many times it takes: once, as the achievements' texts say.
		/// </summary>
		public static int Goal(AchievementType type)
		{
			// The same for every type; the type is not looked at.
			return 1;
		}
	}
}
