/*
 * Subtracts a fixed damage amount from the current hit points of a Health target whenever the
 * action runs.
 */
using UnityEngine;

public class ApplyDamage : GameAction {

    public Health target;
    public float damage;

    public override void Do(params object[] args)
    {
        args.CheckAndCast<Component>(co =>
        {
            Health hp = co.GetComponent<Health>();

            // Only a Component that has a Health replaces the stored target; otherwise the earlier
            // target is kept and damaged again.
            if (hp != null)
            {
                target = hp;
            }
        });

        if (target)
        {
            target.curHp -= damage;
        }
    }
}
