namespace torverix.menu.controllers
{
    /// <summary>
    /// Listens to the menu's server events; starts listening when injected.
    /// </summary>
    public interface IMenuNetworkListener
    {
    }
}
