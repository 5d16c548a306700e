using UnityEngine;

/// <summary>
/// Editor metadata: the field is shown only while the named bool field holds this value.
/// </summary>
public class FoldoutItemAttribute : PropertyAttribute
{
	public string foldoutFieldName;
	public bool foldoutValue;

	public FoldoutItemAttribute(string foldoutFieldName, bool foldoutValue)
	{
		this.foldoutFieldName = foldoutFieldName;
		this.foldoutValue = foldoutValue;
	}
}
