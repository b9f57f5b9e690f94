/*
 * Declares an empty UI delegate with no click handling of its own.
 */
using UnityEngine;
using FennoDex.Delegate;
using FennoDex.Event;
using FennoDex.Util;
using FennoDex.Application;

public class HeroInfoForDungeonDelegate : UIDelegate
{
}
