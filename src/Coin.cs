using UnityEngine;

/// <summary>
/// A pickup placed on bricks.
/// </summary>
public class Coin : MonoBehaviour
{
}
