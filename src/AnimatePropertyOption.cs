/// <summary>
/// FormTo follows a curve or gradient, Form runs from a value back to the start, To runs to a value.
/// </summary>
public enum AnimatePropertyOption
{
	FormTo,
	Form,
	To
}
