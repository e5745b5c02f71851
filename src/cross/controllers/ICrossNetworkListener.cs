namespace torverix.cross.controllers
{
	/// <summary>
	/// Listens to the server events every context needs; starts listening when injected.
	/// </summary>
	public interface ICrossNetworkListener
	{
	}
}
