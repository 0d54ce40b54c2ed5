/*
 * Picks the level backdrop sprite from the atlas and switches on a matching particle pack once at
 * Start, based on Player.I.CurrentLevel.
 */
namespace TimeManagerEngine
{
	public class Background : UnityEngine.MonoBehaviour
	{
		public tk2dSpriteCollectionData backAtlas;

		public tk2dBaseSprite backSprite;

		public UnityEngine.GameObject m_ParticlesPack01;

		public UnityEngine.GameObject m_ParticlesPack02;

		public UnityEngine.GameObject m_ParticlesPack03;

		public UnityEngine.GameObject m_ParticlesPack04;

		private void Start()
		{
			// Ranges are checked in order, so each branch covers the levels above the previous
			// bound: 1-12 world 1, 13-24 world 2, 25-37 world 3, 38-52 world 4; levels 0 or below
			// also land in the first branch.
			if (Player.I.CurrentLevel <= 12)
			{
				backSprite.SetSprite(backAtlas, "bg_world_1");
				// Particle packs are optional scene references, hence the null checks.
				if (m_ParticlesPack01 != null)
				{
					m_ParticlesPack01.SetActive(true);
				}
			}
			else if (Player.I.CurrentLevel <= 24)
			{
				backSprite.SetSprite(backAtlas, "bg_world_2");
				if (m_ParticlesPack02 != null)
				{
					m_ParticlesPack02.SetActive(true);
				}
			}
			else if (Player.I.CurrentLevel <= 37)
			{
				backSprite.SetSprite(backAtlas, "bg_world_3");
				if (m_ParticlesPack03 != null)
				{
					m_ParticlesPack03.SetActive(true);
				}
			}
			else if (Player.I.CurrentLevel <= 52)
			{
				backSprite.SetSprite(backAtlas, "bg_world_4");
				if (m_ParticlesPack04 != null)
				{
					m_ParticlesPack04.SetActive(true);
				}
			}
			else if (Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
			{
				// Levels 53 and 54 reuse the world 3 backdrop and particles, and 55-57 reuse world
				// 2.
				backSprite.SetSprite(backAtlas, "bg_world_3");
				if (m_ParticlesPack03 != null)
				{
					m_ParticlesPack03.SetActive(true);
				}
			}
			else if (Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
			{
				backSprite.SetSprite(backAtlas, "bg_world_2");
				if (m_ParticlesPack02 != null)
				{
					m_ParticlesPack02.SetActive(true);
				}
			}
			else if (Player.I.CurrentLevel == 58 || Player.I.CurrentLevel == 59 || Player.I.CurrentLevel == 60)
			{
				// Levels 58-60 get the world 1 backdrop with no particle pack; above 60 no branch
				// matches and the sprite keeps its scene value.
				backSprite.SetSprite(backAtlas, "bg_world_1");
			}
		}
	}
}
