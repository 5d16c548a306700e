/*
 * Holds a mesh filter and an array of selected vertex indices, with no behaviour of its own.
 */
using UnityEngine;

public class VerticeSelector : MonoBehaviour
{
    public MeshFilter meshFilter;
    public int[] selectedIndices;
}
