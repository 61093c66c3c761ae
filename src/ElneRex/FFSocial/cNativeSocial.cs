namespace ElneRex.FFSocial
{
	/// <summary>The device's native social agent, set by that agent when it wakes.</summary>
	public static class cNativeSocial
	{
		public static NativeSocialAgent Agent { get; internal set; }

		public static bool AgentSet
		{
			get { return Agent != null; }
		}
	}
}
