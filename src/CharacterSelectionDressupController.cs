/*
 * Applies an outfit on character selection: the gown first, or without one the shirt, pants, a
 * skirt only when there are no pants, and a swimsuit only when one is set; accessories always
 * apply.
 */
using UnityEngine;

public class CharacterSelectionDressupController : DressupController {
	
	public override void WearOutFit (OutFit outfit)
	{
		ChangeGown (outfit.gown);
		if (outfit.gown == null) {
			ChangeShirt (outfit.shirt);
			ChangePants (outfit.pants);
			if (outfit.pants == null) {
				ChangeSkirt (outfit.skirt);
			}
			if (outfit.swimsuit != null) {
				ChangeSwimsuit (outfit.swimsuit);
			}
		}
		ChangeShoes (outfit.shoes);
		ChangeHairs (outfit.hairs);
		ChangeHat (outfit.hat);
		ChangeGoggles (outfit.goggles);
		ChangeCrown (outfit.crown);
		ChangeGloves (outfit.gloves);
		ChangeJewellery (outfit.jewellery);
		ChangeBag (outfit.bag);
	}
}
