/*
 * A drop object that adds only a settable coin type to the inherited motion and removal behaviour.
 */
using UnityEngine;
using FennoDex.Application;

public class CoinController : DropObjectController
{
	public int coinType {get;set;}
}
