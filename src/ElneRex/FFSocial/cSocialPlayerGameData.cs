namespace ElneRex.FFSocial
{
	/// <summary>The player's game data kept with the social player: the highest level reached.</summary>
	public class cSocialPlayerGameData
	{
		public enum eUpdateDataRules
		{
			ALWAYS,
			ONLY_IF_LARGER,
		}

		private int m_HighestLevel;

		public int GetHighestLevel()
		{
			return m_HighestLevel;
		}

		public void UpdateHighestLevel(int level, eUpdateDataRules rule)
		{
			if (rule == eUpdateDataRules.ALWAYS || level > m_HighestLevel)
			{
				m_HighestLevel = level;
			}
		}
	}
}
