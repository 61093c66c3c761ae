using UnityEngine;

namespace ElneRex
{
	/// <summary>The game's rules for when cRateMeManager (on the same object) may ask for a rating.</summary>
	public abstract class cRateMeRules : MonoBehaviour
	{
		public abstract void SetupRules();
		public abstract void OnVersionUpgraded();
		public abstract bool PassRulesForFirstRequest();
		public abstract bool PassRulesForNewVersionRequest();
		public abstract bool PassRulesForReRequest();
	}
}
