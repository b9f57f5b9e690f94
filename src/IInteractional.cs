/*
 * Contract for objects that respond to a click with no arguments.
 */
using UnityEngine;

/**
 * 点击接口
 */
public interface IInteractional
{
    void onClick();
}
