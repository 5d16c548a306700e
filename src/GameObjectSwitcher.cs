/*
 * Keeps at most one object in the array active. Setting curActiveIndex activates the entry at that
 * index and deactivates every other one. Switch finds an object by reference and selects its
 * index.
 */
using System;
using UnityEngine;

public class GameObjectSwitcher : MonoBehaviour
{
    #region Public Fields
    public GameObject[] gameObjects;

    private int m_curActiveIndex;

    public int curActiveIndex
    {
        get
        {
            return m_curActiveIndex;
        }
        set
        {
            // With no array assigned, the assignment is ignored and the stored index stays as it
            // was.
            if (this.gameObjects == null)
            {
                return;
            }
            // An index outside the array deactivates every entry but is still stored.
            for (int i = 0; i < this.gameObjects.Length; i++)
            {
                this.gameObjects[i].SetActive(i == value);
            }
            m_curActiveIndex = value;
        }
    }

    public void Switch (GameObject target)
    {
        var index = Array.FindIndex<GameObject> (gameObjects, (x)=>{
            return x == target;
        });

        // An object not found in the array leaves the current selection alone.
        if (index != -1)
        {
            this.curActiveIndex = index;
        }
    }
    #endregion Public Fields
}
