/*
 * Pops one UI layer, with the flag set to true, when clicked.
 */
using FennoDex.Delegate;
using FennoDex.UI;
public class QuitePvpRuleDelegate : UIDelegate {
	
	public void onClick (UnityEngine.GameObject obj) {
        UIManager.Instance.popUI(1, true);
	}
}
