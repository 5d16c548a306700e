using UnityEngine;

/// <summary>
/// Editor metadata: the field is shown only while the named option field holds this value.
/// </summary>
public class OptionItemAttribute : PropertyAttribute
{
	public string optionFieldName;
	public object optionValue;

	public OptionItemAttribute(string optionFieldName, object optionValue)
	{
		this.optionFieldName = optionFieldName;
		this.optionValue = optionValue;
	}
}
