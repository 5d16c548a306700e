/// <summary>
/// Names four kinds of value: string, float, 3D vector, object.
/// </summary>
public enum VariableType
{
	String,
	Float,
	Vector3,
	Object
}
