/*
 * Passes a component on through onFiltrated only when its tag equals targetTag; a Component
 * argument from CheckAndCast replaces comp first. GetEvents exposes onFiltrated so that
 * event-driven action lists can listen to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FiltrateComponentByTag : GameAction, IEventHandler
{
	public Component comp;
	public string targetTag;
	public GameEvent onFiltrated = new GameEvent("onFiltrated", "Component");

	public GameEvent[] GetEvents()
	{
		return new GameEvent[]{onFiltrated};
	}

	public override void Do(params object[] args)
	{
		args.CheckAndCast<Component>((arg) => comp = arg);

		if(comp!=null && comp.tag == targetTag)
		{
			onFiltrated.Invoke(comp);
		}
	}
}
