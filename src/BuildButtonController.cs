/*
 * Base class for a building's popup buttons. Awake caches the Animator and HomeRoot. show opens
 * the buttons and records the building in the static curShowButtonBuilding. hide starts the close
 * animation. Update waits for the animator to settle in Base Layer.empty, then clears the current
 * building and shows any queued willShowButtonBuilding.
 */
using UnityEngine;
using FennoDex.Controller;
using FennoDex.Util;
using FennoDex.Event;
using FennoDex.UI;
using FennoDex.Log;
using FennoDex.Network.Http.Request;
using FennoDex.Network.Http;
using FennoDex.Application;

public abstract class BuildButtonController : FrameController, IInteractional
{
    protected Animator buttonAnim;
    protected GameObject homeRoot;
    public BuildingController buildCtrl = null;
    public GameObject yuanquan1;
    public string seclectButtonName { get; set; }
    protected bool isClosing = false;

    void Awake()
    {
        buttonAnim = GetComponent <Animator>();
        homeRoot = FennoDexApplication.Instance.Variables["HomeRoot"] as GameObject;
    }

    protected void Update()
    {
        // Every entry point returns early without an Animator, so objects lacking one are ignored.
        if (buttonAnim == null) return;
        if (isClosing)
        {
            // The next building's buttons open only after this close animation has fully settled,
            // so two button sets never animate at once.
            if (buttonAnim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.empty") && !buttonAnim.IsInTransition(0))
            {
                isClosing = false;
                BuildingController.curShowButtonBuilding = null;
                if (BuildingController.willShowButtonBuilding != null)
                {
                    BuildingController.willShowButtonBuilding.showButton();
                    BuildingController.willShowButtonBuilding = null;
                }
            }
        }
    }

    public void show()
    {
        if (buttonAnim == null) return;
        yuanquan1.SetActive(true);
        buttonAnim.SetBool("showButton",true);
        BuildingController.curShowButtonBuilding = buildCtrl;
    }

    public void hide()
    {
        if (buttonAnim == null) return;
        // isClosing keeps repeated hide calls from restarting the close. Update clears it.
        if (!isClosing)
        {
            isClosing = true;
            buttonAnim.SetBool("showButton",false);
        
        }
    }

    /// <summary>
    /// Subclasses decide here which of their buttons are visible.
    /// </summary>
    public abstract void onStart();
}
