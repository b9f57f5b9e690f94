/*
 * Action that shows a confirmation dialogue and sends its confirm and cancel buttons to
 * overridable hooks. show pushes the dialogue once and reuses it, changing only the text on later
 * calls. hide pops the dialogue and forgets it, so the next show pushes a new one.
 */
using UnityEngine;
using FennoDex.UI;

namespace FennoDex.Action
{
    /// <summary>
    /// 显示消息框动作
    /// </summary>
    public class ConfirmAction : AbstractAction
    {
        private GameObject dlg;

        public string dlgName = "CommonConfirm";

        public ConfirmAction()
			: base()
        {
        }

        public void show(string text)
        {
            if (dlg == null)
            {
				// Looks in the "Global" UI group first and falls back to "Launch".
				dlg = UIManager.Instance.pushUI("Global", dlgName);
				if (dlg == null)
				{
					dlg = UIManager.Instance.pushUI("Launch", dlgName);
				}
                // Callbacks are wired only when the dialogue is first pushed.
                dlg.GetComponent<ConfirmDialogue>().confirmCallback = new ConfirmDialogue.CALLBACK(this.onConfirm);
                dlg.GetComponent<ConfirmDialogue>().cancelCallback = new ConfirmDialogue.CALLBACK(this.onCancel);
            }
            dlg.GetComponent<ConfirmDialogue>().Text = text;
        }

        public void hide(bool all = false)
        {
            if (dlg != null)
            {
                if (all)
                {
                    // Pops every UI via popAllUI, not only this dialogue.
                    UIManager.Instance.popAllUI();
                }
                else
                {
                    UIManager.Instance.popUI();
                }
                dlg = null;
            }
        }

        protected virtual void onConfirm()
        {
        }

        protected virtual void onCancel()
        {
        }
    }
}
