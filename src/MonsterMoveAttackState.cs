/*
 * Composite state that expands into two. It stacks an attack state, carrying attack_position and
 * target, without entering it. Then it pushes and enters a move state to position. Its param must
 * hold all three keys.
 */
using UnityEngine;

public class MonsterMoveAttackState : MonsterState
{
    public MonsterMoveAttackState()
    {
        name = "MOVE_ATTACK";
    }

    public override void onEnter()
    {
        MonsterAttackState moveattack = new MonsterAttackState();
        moveattack.param.Add("attack_position", this.param["attack_position"]);
        moveattack.param.Add("target", this.param["target"]);
        // runEnter false: the attack state is stacked here but its onEnter is not run.
        fsm.pushState(moveattack, false);

        MonsterMoveState move = new MonsterMoveState();
        move.param.Add("position", this.param["position"]);
        fsm.pushState(move, true);
    }

    public override void run()
    {
    }

    public override void onExit()
    {
    }
}
