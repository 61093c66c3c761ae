/// <summary>
/// A class that reads balance values from cTweakablesManager and re-reads them when remote data
/// changes them.
/// </summary>
public interface ITweakable
{
	void UpdateTweakables();
}
