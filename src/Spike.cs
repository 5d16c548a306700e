/*
 * Hides the spike model on enable, then after 0.1 seconds shows it only if the brick is thick,
 * nearly flat and even in width.
 */
using UnityEngine;

public class Spike: MonoBehaviour
{
    [SerializeField]
    private GameObject model;
    [SerializeField]
    private Brick brick;

    void OnEnable()
    {
        model.SetActive(false);
        CoroutineUtility.StartWaitForSecends(this, 0.1f, ()=>
        {
            // Example: thickness 2, slope 0.2 and width difference 0 shows the spike, while
            // thickness exactly 1.5 does not, because each test is strict.
            if(brick.thickness > 1.5f && brick.slope < 0.5f && brick.widthDifference < 0.01f)
            {
                model.SetActive(true);
            }
        });
    }
}
