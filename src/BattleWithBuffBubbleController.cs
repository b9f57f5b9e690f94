/*
 * Battle controller subclass that adds nothing to BattleController.
 */
using UnityEngine;

public class BattleWithBuffBubbleController : BattleController
{
}
