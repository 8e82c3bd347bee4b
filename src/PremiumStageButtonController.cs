/*
 * Links a button to a premium stage; Start does nothing.
 */
using UnityEngine;

public class PremiumStageButtonController : MonoBehaviour {

    public PremiumStage linkedPremiumStage;

	void Start () {
	}
}
