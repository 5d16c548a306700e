/*
 * Base for button components: in Awake it registers the subclass's OnClick on the assigned button,
 * so subclasses only implement the action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class UIButtonAction : MonoBehaviour
{
	public Button button;
	
	protected abstract void OnClick();

    #region Private Methods

    private void Awake()
	{
		button.onClick.AddListener (OnClick);
	}

	#endregion Private Methods
}
