/*
 * Root player component that links health, character and camera. It keeps a score value and has a
 * factory that instantiates the Player prefab loaded by GameResources.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Player : MonoBehaviour
{
    #region Fields

    public Health health;

    public Character character;
    public Camera cam;

	private float m_score;
    #endregion Fields

    #region Properties

    public float score
	{
		get
		{
			return m_score;
		}
		set
		{
			// The guard only skips equal writes; no event is raised here.
			if(m_score != value)
			{
				m_score = value;
			}
		}
	}

    #endregion Properties

    void Awake()
    {
    }

    #region Methods

    public static Player Create()
    {
        // Each call makes a new copy of the prefab.
        return GameObject.Instantiate(GameResources.player);
    }

    #endregion Methods
}
