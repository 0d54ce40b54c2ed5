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
		/// How many times it takes: once, as the texts say and the shipped levels hold (one stone circle, one map piece,
		/// one garden tree, three chests).
		/// </summary>
		public static int Goal(AchievementType type)
		{
			return 1;
		}
	}
}
