namespace ElneRex.UI
{
	/// <summary>Something that handles the device's back key; true when it acted on the press.</summary>
	public interface IUIBackButtonListener
	{
		bool BackButtonPressed();
	}
}
