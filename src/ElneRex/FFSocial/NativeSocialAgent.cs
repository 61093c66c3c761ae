using System.Collections.Generic;

namespace ElneRex.FFSocial
{
	/// <summary>A native sign-in service with achievements and leaderboards.</summary>
	public interface NativeSocialAgent
	{
		bool IsLoggedIn();
		void SubmitAchievements(Dictionary<string, double> achievements, bool valuesArePercent);
		void ResetAchievements();
		void SubmitScore(string leaderboardName, int score);
	}
}
