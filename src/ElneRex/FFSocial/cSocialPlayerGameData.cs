namespace ElneRex.FFSocial
{
	/// <summary>The player's game data kept with the social player: the highest level reached.</summary>
	public class cSocialPlayerGameData
	{
		public enum eUpdateDataRules
		{
			ONLY_IF_LARGER,
		}

		private int m_HighestLevel;

		public int GetHighestLevel()
		{
			return m_HighestLevel;
		}

		/// <summary>The game's one rule, ONLY_IF_LARGER, keeps the higher level.</summary>
		public void UpdateHighestLevel(int level, eUpdateDataRules rule)
		{
			if (level > m_HighestLevel)
			{
				m_HighestLevel = level;
			}
		}
	}
}
