using Host;
using Xunit;

// The engine stand-in is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game for one test: its own GAME_DATA_DIR, booted through the host as the program is, run
/// to the title page. Restart() quits and boots again on the same data, as a second launch would.
/// </summary>
public class GameSession : IDisposable
{
	public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public GameSession(bool acceptPrivacy = true)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_SEED", "1");
		Boot(acceptPrivacy);
	}

	public void Restart(bool acceptPrivacy = false)
	{
		Game.Quit();
		Boot(acceptPrivacy);
	}

	void Boot(bool acceptPrivacy)
	{
		Game.Boot();
		Assert.True(Game.WaitUntil(() => IsPage(cPage.ePage.TITLE_SCREEN), 10f), "the title page never showed");
		// The title slides in before it takes taps.
		Game.Wait(0.5f);
		if (acceptPrivacy && IsPage(cPage.ePage.PRIVACY_SCREEN))
		{
			Game.Wait(0.5f);
			Assert.True(Game.Press("AcceptPrivacyButton"));
			Game.Wait(0.5f);
		}
	}

	public static cMasterManager Master => cMasterManager.GetInstance();

	public static bool IsPage(cPage.ePage page) => Master != null && Master.m_UIMAnager != null && Master.m_UIMAnager.IsPageActive(page);

	public static string Run(string command) => Game.Run(command);

	/// <summary>Gives every character model a second part beside its rig, as a model with a mesh and a skeleton has.</summary>
	public static void AddAModelPart()
	{
		foreach (UnityEngine.GameObject model in Master.m_CharacterManager.m_Characters.Select(c => c.m_CharacterPrefab).Distinct())
		{
			new UnityEngine.GameObject("Mesh").transform.SetParent(model.transform, false);
		}
	}

	/// <summary>Both parts of a shown copy of a model sit under its animation template, which so animates the whole model.</summary>
	public static void AssertAnimatesEveryPart(UnityEngine.Transform model)
	{
		foreach (string part in new[] { "Rig", "Mesh" })
		{
			Assert.NotNull(model.GetComponentsInChildren<UnityEngine.Transform>(true).Single(t => t.name == part).parent.GetComponent<UnityEngine.Animation>());
		}
	}

	public void Dispose()
	{
		Game.Quit();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
