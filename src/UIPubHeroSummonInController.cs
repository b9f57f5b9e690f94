/*
 * Summon intro panel: sets its background on Start and ignores init's parameter.
 */
using UnityEngine;

public class UIPubHeroSummonInController : UIController {
    private void Start () {
		this.initBackground();
	}

	public override void init ( object param ) {
	}
}
