/*
 * On Awake with obj unset, takes this GameObject as the mask, hides it and registers it as
 * UIManager.waiting. SoulBoxController then shows and hides it around its request.
 */
using UnityEngine;
using FennoDex.UI;

/// <summary>
/// 等待遮罩控制
/// </summary>
public class WaitingController : InteractionMaskController
{
    void Awake()
    {
        if (obj == null)
        {
            obj = gameObject;
            obj.SetActive(false);
            UIManager.waiting = this;
        }
    }
}
