/*
 * Tracks hit points and reports changes. Every write to curHp is clamped to 0..maxHp, and a real
 * change raises onHealthChanged. Reaching 0 raises onDie once; it can fire again only after health
 * has risen above 0.
 */
using UnityEngine;
using System;

public class Health : MonoBehaviour
{
    #region Private Fields
    [SerializeField]
    private float m_maxHp = 1;
    [SerializeField]
    private float m_curHp = 1;
    #endregion Private Fields
    #region Public Fields
    public System.Action onDie = () => { };
    public System.Action<float> onHealthChanged = x => { };
    #endregion Public Fields

    #region Public Properties
    public float maxHp
    {
        get { return m_maxHp; }
        // Lowering maxHp does not re-clamp curHp; the new cap applies on the next write.
        set { m_maxHp = value; }
    }
    public float curHp
    {
        get
        {
            return m_curHp;
        }
        set
        {
            // Example: with maxHp 1, writing 5 stores 1 and writing -3 stores 0.
            float newValue = Mathf.Clamp(value, 0, maxHp);

            if (m_curHp != newValue)
            {
                m_curHp = newValue;
                onHealthChanged(m_curHp);
            }

            // This check runs even when the value did not change, so writing 0 again keeps isDied
            // true without raising onDie a second time.
            if (m_curHp <= 0f)
            {
                if(!isDied)
                {
                    onDie ();
                }
                // onDie handlers run before isDied becomes true.
                isDied = true;
            }
            else
            {
                isDied = false;
            }
        }
    }
    public void IncreaseHp(float value)
    {
        // Goes through the curHp setter, so clamping, events and death handling all apply.
        curHp += value;
    }

    #endregion Public Properties

    #region Public Methods

    public bool isDied
	{
		get; private set;
	}
    #endregion Public Methods
}
