/*
 * Empty component that is added at runtime to give coroutines an object to run on.
 */
using UnityEngine;

public class MonoBehaviourHelper : MonoBehaviour 
{
}
