namespace torverix.common
{
	/// <summary>
	/// Single string payload, which listeners receive as the scene to load.
	/// </summary>
	public class LoadSceneSignal:strange.extensions.signal.impl.Signal<string>{}
}
