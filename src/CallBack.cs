/*
 * Declares a parameterless delegate that returns nothing, used as a general callback.
 */
using UnityEngine;

public delegate void CallBack();
