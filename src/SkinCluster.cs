/*
 * Component with an empty Awake; it adds no behaviour.
 */
using UnityEngine;

public class SkinCluster : MonoBehaviour
{
    void Awake()
    {
       
    }
}
