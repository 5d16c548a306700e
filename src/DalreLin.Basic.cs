/// <summary>
/// The basic library's namespace, which several scripts import.
/// </summary>
namespace DalreLin.Basic
{
}
