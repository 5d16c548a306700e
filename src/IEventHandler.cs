/// <summary>
/// A component whose events DoGameActionsOnEvent can subscribe to by id.
/// </summary>
public interface IEventHandler
{
	GameEvent[] GetEvents();
}
