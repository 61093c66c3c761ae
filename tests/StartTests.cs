using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingSceneHandsOverToTheTitleWithSaveStoreAndTweakablesLoaded()
	{
		using (GameSession session = new GameSession())
		{
			string screen = GameSession.Run("show");
			Assert.Contains("page TITLE_SCREEN", screen);
			Assert.Contains("TapToPlay: TAP TO PLAY", screen);
			// The store gave and equipped the default character; the remote tweakables are in force.
			Assert.Equal(1, GameSession.Master.m_StoreManager.GetItemBalance("bb_rookie"));
			Assert.Equal(7.5f, GameSession.Master.m_TweakablesManager.m_MaxRunningSpeed);
			Assert.NotNull(GameSession.Master.m_PlayerSave);
		}
	}
}
