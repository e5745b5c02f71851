namespace torverix.cross.controllers
{
	/// <summary>
	/// An input device reader; the bound one starts polling when it is first injected.
	/// </summary>
	public interface IInput
	{
	}
}
