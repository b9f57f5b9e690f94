using System.Collections.Generic;
using UnityEngine;
using FennoDex.Application;
using FennoDex.Cache;
using FennoDex.Event;
using FennoDex.Resource;
using FennoDex.Util;

namespace FennoDex.UI
{
    /// <summary>
    /// Sits on the UI root: keeps the stack of open panels under uiAttach, raises the error and
    /// confirm dialogs, and holds the attach points. The screen parts below register themselves in
    /// their own Awake (MaskRootController in Start).
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance { get; private set; }

        public static LoadingController loading;
        public static WaitingController waiting;
        public static SwitchSceneMaskController switchSceneMask;
        public static InteractionMaskController interactionMask;
        public static MaskRootController maskRoot;
        public static NewbMaskController newbMask;

        public Camera MainUICamera;
        public Transform uiAttach;
        public Transform uiMainAttach;
        public Transform uiMaskRootAttach;
        public Transform uiMaskCameraRoot;
        public Transform uiPsRootAttach;
        public Transform uiPsRootRebirthHero;
        public Transform uiPsRootStarUp;
        public Transform uiHeroUpAnchor;

        public SceneController curSceneCtrl { get; set; }

        // Global prefab with a fireworkEffectController; it returns itself to the cache after its life time.
        private const string FIREWORKS = "firework";
        private const float FIREWORKS_TIME = 3f;

        private List<GameObject> uiStack = new List<GameObject>();
        private GameObject fireworks;

        void Awake()
        {
            Instance = this;
            UINode.uiCamera = MainUICamera;
        }

        /// <summary>
        /// Instantiates bundle/uiName under uiAttach, puts it on top of the stack (hiding the one it covers)
        /// and shows it under its background; null when the bundle has no such prefab.
        /// </summary>
        public GameObject pushUI(string bundle, string uiName)
        {
            Object prefab = ResourceManager.Instance.loadFromBundle(bundle, uiName);
            if (prefab == null)
            {
                return null;
            }
            GameObject ui = Instantiate(prefab) as GameObject;
            LuaUtil.initGameObject(ui, uiAttach, uiName);
            setShown(getCurUI(), false);
            uiStack.Add(ui);
            UIController ctrl = ui.GetComponent<UIController>();
            if (ctrl != null)
            {
                ctrl.show();
            }
            return ui;
        }

        /// <summary>
        /// Closes the top num panels. destroy is kept for the callers: UIController.hide destroys the
        /// panel either way.
        /// </summary>
        public void popUI(int num = 1, bool destroy = true)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject ui = getCurUI();
                if (ui == null)
                {
                    return;
                }
                uiStack.RemoveAt(uiStack.Count - 1);
                UIController ctrl = ui.GetComponent<UIController>();
                if (ctrl != null)
                {
                    ctrl.hide(delegate { });
                }
                else
                {
                    DestroyImmediate(ui);
                }
            }
            setShown(getCurUI(), true);
        }

        // The covered panel is hidden with its background until it is on top again; its OnEnable then
        // refreshes it with what the panels above changed (UIKingDetailController, UIPvpPrepareController).
        private void setShown(GameObject ui, bool shown)
        {
            if (ui != null)
            {
                Transform bk = ui.transform.parent;
                (bk != uiAttach ? bk.gameObject : ui).SetActive(shown);
            }
        }

        public void popAllUI()
        {
            popUI(uiStack.Count);
        }

        /// <summary>
        /// The top open panel, or null; panels destroyed elsewhere are dropped from the stack.
        /// </summary>
        public GameObject getCurUI()
        {
            while (uiStack.Count > 0 && uiStack[uiStack.Count - 1] == null)
            {
                uiStack.RemoveAt(uiStack.Count - 1);
            }
            return uiStack.Count > 0 ? uiStack[uiStack.Count - 1] : null;
        }

        /// <summary>
        /// Raises the common error on the application object, whose PopErrorAction shows the text of key.
        /// </summary>
        public void popErrorDlg(string key, params object[] param)
        {
            GameEvent e = LuaUtil.createGameEvent(FrameworkEventType.COMMON_ERROR);
            e.Param.Add("message", key);
            if (param.Length > 0)
            {
                e.Param.Add("param", param);
            }
            EventManager.Instance.pushEvent(e, FennoDexApplication.Instance.gameObject);
        }

        public void popConfirmDlg(string message, PopConfirmDlgAction.callBack confirm = null, PopConfirmDlgAction.callBack cancel = null, string dlgName = "CommonConfirm")
        {
            popConfirmDlg(message, null, confirm, cancel, dlgName);
        }

        /// <summary>
        /// Shows the confirm dialog through the PopConfirmDlgAction on this object. Both callbacks are
        /// always passed, so a missing one clears the previous dialog's.
        /// </summary>
        public void popConfirmDlg(string message, object[] param, PopConfirmDlgAction.callBack confirm, PopConfirmDlgAction.callBack cancel, string dlgName)
        {
            GameEvent e = LuaUtil.createGameEvent("Game.PopConfirmDlg");
            e.Param.Add("dlgName", dlgName);
            e.Param.Add("message", message);
            if (param != null)
            {
                e.Param.Add("param", param);
            }
            e.Param.Add("confirm", confirm);
            e.Param.Add("cancel", cancel);
            GetComponent<PopConfirmDlgAction>().execute(e);
        }

        public void fireworksEffects()
        {
            destroyFireworksEffects();
            fireworks = CacheManager.loadGameObject("Global", FIREWORKS);
            if (fireworks != null)
            {
                LuaUtil.initGameObject(fireworks, uiPsRootAttach, FIREWORKS);
                fireworks.GetComponent<fireworkEffectController>().setLifeTime(FIREWORKS_TIME);
            }
        }

        public void destroyFireworksEffects()
        {
            if (fireworks != null && fireworks.activeSelf)
            {
                CacheManager.unloadGameObject("Global", FIREWORKS, fireworks);
            }
            fireworks = null;
        }
    }
}
