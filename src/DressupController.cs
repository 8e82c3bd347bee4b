/*
 * Drives the character's look in a dress-up scene by showing and hiding the meshes for each
 * clothing slot and loading their textures from Resources, while keeping an OutFit record and its
 * list of worn category ids in step. ChangeItem is the per-item entry point: it sorts an item by
 * its data type, updates the OutFit record and the meshes together, edits the category list, then
 * rechecks stage progress, refreshes the HUD style points and may play a voice clip. WearOutFit
 * only changes meshes, applying a whole outfit at once, as OnEnable does with the selected
 * character's default outfit. Recolouring takes two steps: an Apply method picks a target renderer
 * and material slot, then ChangeItemHueShift writes the current progress-bar value into that
 * slot's _HueShift.
 */
using UnityEngine;
using System.Linq;
using System;
public class DressupController : MonoBehaviour
{
    /// <summary>
    /// One animator controller per character, indexed by GameManager's selectedCharacterIndex in
    /// OnEnable, so its length must cover every selectable character.
    /// </summary>
    public RuntimeAnimatorController[] deafultIdleAnimationController;

    /// <summary>
    /// Slot arrays hold one renderer per item variant; an item's itemMeshId picks which element is
    /// shown, so every itemMeshId must be a valid index into its slot's array.
    /// </summary>
    public SkinnedMeshRenderer[] gownMesh, shirtMesh;
    /// <summary>
    /// Single renderers: swimsuit and pants items differ only by texture, so their Change methods
    /// ignore itemMeshId and reuse this one mesh.
    /// </summary>
    public SkinnedMeshRenderer swimsuitMesh;
    public SkinnedMeshRenderer[] skirtMesh;
    public SkinnedMeshRenderer pantsMesh;
    public SkinnedMeshRenderer[] hairsMesh, shoesMesh;
    public MeshRenderer[] bagMesh;
    public SkinnedMeshRenderer skinMesh;
    public SkinnedMeshRenderer glovesMesh;
    public MeshRenderer[] hatMesh;
    public MeshRenderer gogglesMesh, crownMesh;
    public SkinnedMeshRenderer[] jewelleryMesh;
	/// <summary>
	/// Target of the eye-ball recolour; makeup option 4 writes to its shared material.
	/// </summary>
	public MeshRenderer eyeBallMesh;

	/// <summary>
	/// Set to true by each Apply method; no method in this class sets it back, so once makeup has
	/// been chosen ChangeItemHueShift keeps using the makeup branch until other code clears it.
	/// </summary>
	public bool isMakeUpMode = false;
	/// <summary>
	/// Chooses the material slot that ChangeItemHueShift edits: 1 eyelids slot 3, 2 lips slot 2, 3
	/// eyelashes slot 0, 4 eye ball; 0 means none has been chosen.
	/// </summary>
	private int makeupOption = 0;

	/// <summary>
	/// Renderer owner that ChangeItemHueShift recolours; it stays null until something assigns it,
	/// and while null the hue shift does nothing.
	/// </summary>
	public GameObject _currentChangedObject = null;

    /// <summary>
    /// Data side of the current look; ChangeItem updates it together with the meshes, and
    /// ResetStylePointsAndOutfit replaces it and shares it with GameManager.
    /// </summary>
    public OutFit currentOutfit;
    public StageRequirementsCheck stageRequirementsCheck;

    /// <summary>Deafult god shirt skin</summary>
    private const string DEFAULT_DRESS_ID = "shirt_01_01";

    private string DEFAULT_BOTTOM_ID = "pants_01";

	/// <summary>
	/// Registers this controller with GameManager every time the object is enabled, and if a
	/// character is already selected, sets that character's idle animator and dresses the meshes in
	/// its default outfit; the OutFit record is not touched here.
	/// </summary>
	public virtual void OnEnable() {

		if(GameManager.Instance!=null) {
			GameManager.Instance.characterDressController = this;
			if(GameManager.Instance.characterSlected) {
				// Needs an Animator on this same GameObject; controllers and default outfits are
				// both indexed by selectedCharacterIndex, so the two arrays must line up.
				transform.GetComponent<Animator>().runtimeAnimatorController = deafultIdleAnimationController[GameManager.Instance.selectedCharacterIndex];
				WearOutFit(GameManager.Instance.charactersDefaultOutfit[(GameManager.Instance.selectedCharacterIndex)]);
			}
		}
	}

	void Start() {
	}

    /// <summary>
    /// Starts a fresh outfit for the selected character: new OutFit and requirement checker, then
    /// the default gown, shoes and hairs are recorded in the data, followed by a HUD refresh and,
    /// outside premium stages, a progress update.
    /// </summary>
    public void ResetStylePointsAndOutfit()
    {
        this.currentOutfit = null;
        this.currentOutfit = new OutFit();
        this.stageRequirementsCheck = null;
        this.stageRequirementsCheck = new StageRequirementsCheck();
        // GameManager keeps the same OutFit instance as this controller, so later edits made
        // through ChangeItem are seen there as well.
        GameManager.Instance.currentPreparedOutfit = null;
        GameManager.Instance.currentPreparedOutfit = this.currentOutfit;


        // Only the OutFit record changes here; the meshes are not redrawn, so the visible model
        // keeps whatever it showed before, such as the default outfit worn in OnEnable.
        this.currentOutfit.ChangeGown(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex].gown);
        if(!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Gowns"]))
        {
            this.currentOutfit.currentWearCategories.Add(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex].gown.categoryId);
        }

        this.currentOutfit.ChangeShoes(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex].shoes);
        if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shoes"]))
        {
            this.currentOutfit.currentWearCategories.Add(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex].shoes.categoryId);
        }

        this.currentOutfit.ChangeHairs(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex].hairs);
        if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Hairs"]))
        {
            this.currentOutfit.currentWearCategories.Add(GameManager.Instance.charactersDefaultOutfit[GameManager.Instance.selectedCharacterIndex].hairs.categoryId);
        }

        // Style points are read from the player's stage points instead of being computed here.
        HudController.Instance.UpdateStylePoints(GameManager.Instance.player.currentStagePoints);

        // Progress is only recomputed when at least one category is worn and the stage id does not
        // contain "PremiumStage".
        if (this.currentOutfit.currentWearCategories != null && 
            this.currentOutfit.currentWearCategories.Count > 0 && 
            !GameManager.Instance.selectedStageData.stageId.Contains("PremiumStage"))
        {
            float stageProgress = this.stageRequirementsCheck.CheckStageRequirements(this.currentOutfit.currentWearCategories);
            HudController.Instance.UpdateStageProgress(stageProgress);
        }
    }

    /// <summary>
    /// Recomputes stage progress from the worn categories and pushes it to the HUD, skipping any
    /// stage whose id contains PremiumStage, Stage06, Stage07 or Stage08; these are substring
    /// tests, so an id like "Stage06b" is skipped too.
    /// </summary>
    public void MandatoryCategoryCheck()
    {
        if (this.currentOutfit.currentWearCategories != null && 
            !GameManager.Instance.selectedStageData.stageId.Contains("PremiumStage") && 
            !GameManager.Instance.selectedStageData.stageId.Contains("Stage06") &&
            !GameManager.Instance.selectedStageData.stageId.Contains("Stage07") &&
            !GameManager.Instance.selectedStageData.stageId.Contains("Stage08"))
        {
            float stageProgress = this.stageRequirementsCheck.CheckStageRequirements(this.currentOutfit.currentWearCategories);
            Debug.Log("Progress: "+stageProgress);
			HudController.Instance.UpdateStageProgress(stageProgress);
        }
    }

    /// <summary>
    /// Applies a whole outfit to the meshes only, without touching currentOutfit or the category
    /// list; each slot's Change method hides that slot first, so a null entry leaves the slot
    /// empty.
    /// </summary>
    public virtual void WearOutFit( OutFit outfit ) {

        // Gown || ShirtAndJeans || SkirtsWithCropTop || Swimsuit  (An outfit can have only either one being an actual article of clothing)
        if (outfit.gown != null) {
            this.ChangeGown(outfit.gown);
        } else if (outfit.gown == null) {
            // Without a gown the top and bottom are applied in order; ChangeShirt with a null
            // shirt hides every shirt mesh.
            this.ChangeShirt(outfit.shirt);
            this.ChangePants(outfit.pants);
            // A skirt is only applied when there are no pants, so an outfit holding both shows the
            // pants.
            if (outfit.pants == null) { this.ChangeSkirt(outfit.skirt); }
            // Runs last among the body pieces because ChangeSwimsuit hides the shirt, skirt and
            // pants meshes, so a swimsuit overrides whatever was shown before it.
            if (outfit.swimsuit != null) { this.ChangeSwimsuit(outfit.swimsuit); }
        }

        this.ChangeShoes(outfit.shoes);
        this.ChangeHairs(outfit.hairs);
        this.ChangeGoggles(outfit.goggles);

        // Hat and crown exclude each other: with only a crown the crown is shown, with only a hat
        // the hat is shown; with both null ChangeCrown(null) does nothing and ChangeHat(null)
        // hides both; with both set neither method runs and the previous head meshes stay.
        if ( outfit.hat == null) {
            this.ChangeCrown(outfit.crown);
        }
        if ( outfit.crown == null) {
            this.ChangeHat(outfit.hat);
        }

        this.ChangeGloves(outfit.gloves);
        this.ChangeJewellery(outfit.jewellery);
        this.ChangeBag(outfit.bag);
    }

    /// <summary>
    /// Equips one item chosen by the player, found by its runtime data type; each branch calls the
    /// OutFit method and the matching mesh method, then adds or removes category ids so the list
    /// matches the worn body pieces. Items of any other type change nothing but still reach the
    /// progress, HUD and sound calls at the end.
    /// </summary>
    public void ChangeItem( BaseItem.BaseData item) {

        // A gown replaces every other body piece, so the shirt, pants, swimsuit and skirt
        // categories are removed.
        if (item is Gown.GownData) {
            this.currentOutfit.ChangeGown(item);
            this.ChangeGown(item);
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Gowns"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shirts"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Shirts"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Pants"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Pants"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["SwimSuits"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["SwimSuits"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Skirts"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Skirts"]);
            }
        } 
            else if (item is Shirt.ShirtData) {

            // A shirt needs a bottom: with no pants and no skirt, the first entry of pantsList is
            // put on both the mesh and the record before the shirt itself, as long as that list is
            // not empty.
            if(this.currentOutfit.pants==null && this.currentOutfit.skirt==null && GameManager.Instance.pantsList.Count>0) {
                    this.ChangePants((BaseItem.BaseData)GameManager.Instance.pantsList[0]);
                    this.currentOutfit.ChangePants((BaseItem.BaseData)GameManager.Instance.pantsList[0]);
            }
            this.currentOutfit.ChangeShirt(item);
            this.ChangeShirt(item);
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Gowns"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Gowns"]);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shirts"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
            // Also adds the Pants and Skirts categories when the record still shows no bottom
            // after the step above.
            if (this.currentOutfit.pants == null && this.currentOutfit.skirt == null && !this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Pants"]))
            {
                this.currentOutfit.currentWearCategories.Add(GameManager.Instance.categoriesDictionary["Pants"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["SwimSuits"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["SwimSuits"]);
            }
            if (this.currentOutfit.pants == null && this.currentOutfit.skirt == null && !this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Skirts"]))
            {
                this.currentOutfit.currentWearCategories.Add(GameManager.Instance.categoriesDictionary["Skirts"]);
            }
        }
        else if (item is Pants.PantsData) {

            // Pants need a top: with no shirt recorded, the first entry of shirtsList is worn
            // first, as long as that list is not empty.
            if(this.currentOutfit.shirt==null && GameManager.Instance.shirtsList.Count>0) {
                    this.ChangeShirt((BaseItem.BaseData)GameManager.Instance.shirtsList[0]);
                    this.currentOutfit.ChangeShirt((BaseItem.BaseData)GameManager.Instance.shirtsList[0]);
            }
            this.currentOutfit.ChangePants(item);
            this.ChangePants(item);
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Gowns"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Gowns"]);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shirts"]))
            {
                this.currentOutfit.currentWearCategories.Add(GameManager.Instance.categoriesDictionary["Shirts"]);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Pants"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["SwimSuits"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["SwimSuits"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Skirts"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Skirts"]);
            }
        }
            else if (item is Skirt.SkirtData) {

            // Same top rule as for pants; a skirt and pants exclude each other, so the Pants
            // category is removed below.
            if(this.currentOutfit.shirt==null && GameManager.Instance.shirtsList.Count>0) {
                    this.ChangeShirt((BaseItem.BaseData)GameManager.Instance.shirtsList[0]);
                    this.currentOutfit.ChangeShirt((BaseItem.BaseData)GameManager.Instance.shirtsList[0]);
            }
            this.currentOutfit.ChangeSkirt(item);
            this.ChangeSkirt(item);
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Gowns"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Gowns"]);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shirts"]))
            {
                this.currentOutfit.currentWearCategories.Add(GameManager.Instance.categoriesDictionary["Shirts"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Pants"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Pants"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["SwimSuits"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["SwimSuits"]);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Skirts"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }
        else if (item is Swimsuits.SwimsuitData) {
            this.currentOutfit.ChangeSwimSuit(item);
            this.ChangeSwimsuit(item);
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Gowns"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Gowns"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shirts"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Shirts"]);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Pants"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Pants"]);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["SwimSuits"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
            if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Skirts"]))
            {
                this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Skirts"]);
            }
        }
        else if (item is Shoes.ShoesData) {
            this.currentOutfit.ChangeShoes(item);
            this.ChangeShoes(item);
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Shoes"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }
        else if (item is Hairs.HairData) {
            this.currentOutfit.ChangeHairs(item);
            this.ChangeHairs(item);
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Hairs"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }
        else if (item is Hat.HatData) {
            this.currentOutfit.ChangeHat(item);
            this.ChangeHat(item);
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Hats"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }
        else if (item is Accessories.AccessoriesData) {
            // Accessories are told apart by item name: names containing "Glasses" go to the
            // goggles slot and "Gloves" to the gloves slot; any other accessory equips nothing but
            // still adds the Accessories category.
            if (item.itemName.Contains("Glasses")) {
                this.currentOutfit.ChangeGoggles(item);
                this.ChangeGoggles(item);
            } else if (item.itemName.Contains("Gloves")) {
                this.currentOutfit.ChangeGloves(item);
                this.ChangeGloves(item);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Accessories"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }
        else if (item is Jewellery.JewelleryData) {
            // A crown shares the head with hats, so choosing one removes the Hats category; every
            // other jewellery item goes to the jewellery meshes.
            if (item.itemName.Contains("Crown")) {
                this.currentOutfit.ChangeCrown(item);
                this.ChangeCrown(item);
                if (this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Hats"]))
                {
                    this.currentOutfit.currentWearCategories.Remove(GameManager.Instance.categoriesDictionary["Hats"]);
                }
            } else {
                this.currentOutfit.ChangeJewellery(item);
                this.ChangeJewellery(item);
            }
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Jewellery"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }
        else if (item is Bag.BagData) {
            this.currentOutfit.ChangeBag(item);
            this.ChangeBag(item);
            if (!this.currentOutfit.currentWearCategories.Contains(GameManager.Instance.categoriesDictionary["Bags"]))
            {
                this.currentOutfit.currentWearCategories.Add(item.categoryId);
            }
        }

        // Runs after every branch, including an unmatched item type, so progress, HUD and sound
        // follow each selection.
        this.MandatoryCategoryCheck();
        HudController.Instance.UpdateStylePoints(GameManager.Instance.player.currentStagePoints);
        this.PlayRandomSound();
    }

    #region ChanceItemsMethod
    /// <summary>
    /// Shows one gown and hides every shirt, skirt, pants and swimsuit mesh; a null gown leaves the
    /// body bare. Shirt and skirt textures are cleared on their shared materials, so every renderer
    /// sharing those materials loses its texture as well.
    /// </summary>
    public void ChangeGown(BaseItem.BaseData gown) {

        this.pantsMesh.gameObject.SetActive(false);
        this.swimsuitMesh.gameObject.SetActive(false);

        for (int i=0 ;i<this.shirtMesh.Length; i++) {
            this.shirtMesh[i].sharedMaterial.mainTexture = null;
            this.shirtMesh[i].gameObject.SetActive(false);
        }
        for (int i=0 ;i<this.skirtMesh.Length; i++) {
            this.skirtMesh[i].sharedMaterial.mainTexture = null;
            this.skirtMesh[i].gameObject.SetActive(false);
        }
        // All gowns are hidden first so that only the one picked by itemMeshId ends up visible.
        for (int i=0 ;i<this.gownMesh.Length; i++) {
            this.gownMesh[i].gameObject.SetActive(false);
        }

        if (gown != null) {
            // Renderer.material gives this renderer its own material instance before the texture
            // is set; the texture path is the gown folder plus itemMaterialId, and a missing
            // resource loads as null, leaving the mesh untextured.
            this.gownMesh[gown.itemMeshId].material.mainTexture = Resources.Load<Texture>("Dresses/Gowns/MeshImages/" + gown.itemMaterialId);
            this.gownMesh[gown.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern as the other slots: clear and hide every variant, then texture and show the one
    /// at shoes.itemMeshId, or leave all hidden for null.
    /// </summary>
    public void ChangeShoes(BaseItem.BaseData shoes) {

        for (int i=0 ;i<this.shoesMesh.Length; i++) {
            this.shoesMesh[i].sharedMaterial.mainTexture = null;
            this.shoesMesh[i].gameObject.SetActive(false);
        }

        if (shoes != null) {
            this.shoesMesh[shoes.itemMeshId].material.mainTexture = Resources.Load<Texture>("Shoes/MeshImages/" + shoes.itemMaterialId);
            this.shoesMesh[shoes.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides gowns and the swimsuit since a shirt is worn with a separate bottom; pants and skirt
    /// meshes are left as they are, so the bottom is managed by its own methods.
    /// </summary>
    public void ChangeShirt(BaseItem.BaseData shirt) {

        for (int i=0 ;i<this.gownMesh.Length; i++) {
            this.gownMesh[i].gameObject.SetActive(false);
        }

        this.swimsuitMesh.gameObject.SetActive(false);

        for (int i=0 ;i<this.shirtMesh.Length; i++) {
            this.shirtMesh[i].sharedMaterial.mainTexture = null;
            this.shirtMesh[i].gameObject.SetActive(false);
        }

        if (shirt != null) {
            this.shirtMesh[shirt.itemMeshId].material.mainTexture = Resources.Load<Texture>("Dresses/Shirts/MeshImages/" + shirt.itemMaterialId);
            this.shirtMesh[shirt.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides every other body piece, then retextures the single swimsuit mesh; itemMeshId is not
    /// used because all swimsuits share one mesh.
    /// </summary>
    public void ChangeSwimsuit(BaseItem.BaseData swimsuit) {

        for (int i=0 ;i<this.gownMesh.Length; i++) {
            this.gownMesh[i].gameObject.SetActive(false);
        }
        for (int i=0 ;i<this.shirtMesh.Length; i++) {
            this.shirtMesh[i].gameObject.SetActive(false);
        }
        for (int i=0 ;i<this.skirtMesh.Length; i++) {
            this.skirtMesh[i].gameObject.SetActive(false);
        }

        this.pantsMesh.gameObject.SetActive(false);

        // The shared texture is cleared before the mesh is hidden so a null swimsuit leaves no old
        // texture behind on the shared material.
        this.swimsuitMesh.sharedMaterial.mainTexture = null;
        this.swimsuitMesh.gameObject.SetActive(false);

        if(swimsuit!=null) {
            this.swimsuitMesh.material.mainTexture = Resources.Load<Texture>("Dresses/SwimSuits/MeshImages/"+swimsuit.itemMaterialId);
            this.swimsuitMesh.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides gowns, pants and the swimsuit, then shows one skirt variant; the shirt meshes are kept
    /// so a top stays on.
    /// </summary>
    public void ChangeSkirt(BaseItem.BaseData skirt) {

        for (int i=0 ;i<this.gownMesh.Length; i++) {
            this.gownMesh[i].gameObject.SetActive(false);
        }

        this.pantsMesh.gameObject.SetActive(false);
        this.swimsuitMesh.gameObject.SetActive(false);

        for (int i=0 ;i<this.skirtMesh.Length; i++) {
            this.skirtMesh[i].sharedMaterial.mainTexture = null;
            this.skirtMesh[i].gameObject.SetActive(false);
        }

        if (skirt != null) {
            this.skirtMesh[skirt.itemMeshId].material.mainTexture = Resources.Load<Texture>("Dresses/Skirts/MeshImages/" + skirt.itemMaterialId);
            this.skirtMesh[skirt.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides gowns, skirts and the swimsuit, then retextures the single pants mesh; as with
    /// swimsuits, only itemMaterialId matters.
    /// </summary>
    public void ChangePants(BaseItem.BaseData pant) {

        for (int i=0 ;i<this.gownMesh.Length; i++) {
            this.gownMesh[i].gameObject.SetActive(false);
        }
        for (int i=0 ;i<this.skirtMesh.Length; i++) {
            this.skirtMesh[i].gameObject.SetActive(false);
        }

        this.swimsuitMesh.gameObject.SetActive(false);

        this.pantsMesh.sharedMaterial.mainTexture = null;
        this.pantsMesh.gameObject.SetActive(false);

        if (pant != null) {
            this.pantsMesh.material.mainTexture = Resources.Load<Texture>("Dresses/Pants/MeshImages/" + pant.itemMaterialId);
            this.pantsMesh.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the hair variant at hairs.itemMeshId with its texture; null hides every hair mesh.
    /// </summary>
    public void ChangeHairs(BaseItem.BaseData hairs) {

        for (int i=0 ;i<this.hairsMesh.Length; i++) {
            this.hairsMesh[i].sharedMaterial.mainTexture = null;
            this.hairsMesh[i].gameObject.SetActive(false);
        }

        if (hairs != null) {
            this.hairsMesh[hairs.itemMeshId].material.mainTexture = Resources.Load<Texture>("Hairs/MeshImages/" + hairs.itemMaterialId);
            this.hairsMesh[hairs.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Bag textures load from the shared Accessories folder, like hats, goggles, gloves, crowns and
    /// jewellery.
    /// </summary>
    public void ChangeBag(BaseItem.BaseData bag) {

        for (int i=0 ;i<this.bagMesh.Length; i++) {
            this.bagMesh[i].sharedMaterial.mainTexture = null;
            this.bagMesh[i].gameObject.SetActive(false);
        }

        if (bag!=null) {
            this.bagMesh[bag.itemMeshId].material.mainTexture = Resources.Load<Texture>("Accessories/MeshImages/" + bag.itemMaterialId);
            this.bagMesh[bag.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Picking a hat, or clearing it with null, always hides the crown so the two never show
    /// together.
    /// </summary>
    public void ChangeHat(BaseItem.BaseData hat) {
        this.crownMesh.gameObject.SetActive(false);

        for (int i=0 ;i<this.hatMesh.Length; i++) {
            this.hatMesh[i].sharedMaterial.mainTexture = null;
            this.hatMesh[i].gameObject.SetActive(false);
        }

        Debug.Log("Change Hat MEthod Called.............");

        if (hat != null) {
            this.hatMesh[hat.itemMeshId].material.mainTexture = Resources.Load<Texture>("Accessories/MeshImages/" + hat.itemMaterialId);
            this.hatMesh[hat.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the array slots, the goggles texture is written to the shared material, so every
    /// renderer using that material shows the new texture.
    /// </summary>
    public void ChangeGoggles(BaseItem.BaseData goggles) {

        this.gogglesMesh.sharedMaterial.mainTexture = null;
        this.gogglesMesh.gameObject.SetActive(false);

        if (goggles != null) {
            this.gogglesMesh.sharedMaterial.mainTexture = Resources.Load<Texture>("Accessories/MeshImages/" + goggles.itemMaterialId);
            this.gogglesMesh.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Null is ignored, so a crown can only be hidden by ChangeHat; a non-null crown hides all hats
    /// and sets the texture on the crown's shared material.
    /// </summary>
    public void ChangeCrown(BaseItem.BaseData crown) {

        if (crown != null) {

            for (int i=0 ;i<this.hatMesh.Length; i++) {
                this.hatMesh[i].sharedMaterial.mainTexture = null;
                this.hatMesh[i].gameObject.SetActive(false);
            }

            this.crownMesh.sharedMaterial.mainTexture = Resources.Load<Texture>("Accessories/MeshImages/" + crown.itemMaterialId);
            this.crownMesh.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same shared-material pattern as the goggles: clear and hide, then texture and show when
    /// gloves are given.
    /// </summary>
    public void ChangeGloves(BaseItem.BaseData gloves) {

        this.glovesMesh.sharedMaterial.mainTexture = null;
        this.glovesMesh.gameObject.SetActive(false);

        if (gloves != null) {
            this.glovesMesh.sharedMaterial.mainTexture = Resources.Load<Texture>("Accessories/MeshImages/" + gloves.itemMaterialId);
            this.glovesMesh.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the jewellery variant at jewellery.itemMeshId; null hides every jewellery mesh.
    /// </summary>
    public void ChangeJewellery(BaseItem.BaseData jewellery) {

        for (int i=0 ;i<this.jewelleryMesh.Length; i++) {
            this.jewelleryMesh[i].sharedMaterial.mainTexture = null;
            this.jewelleryMesh[i].gameObject.SetActive(false);
        }

        if (jewellery != null) {
            this.jewelleryMesh[jewellery.itemMeshId].material.mainTexture = Resources.Load<Texture>("Accessories/MeshImages/" + jewellery.itemMaterialId);
            this.jewelleryMesh[jewellery.itemMeshId].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ids without "skin_" are ignored. For an id like "skin_02" the four slots become
    /// skin_02_eyelashes, skin_02, skin_02_lips and skin_02_eyelids; this slot order is what the
    /// makeup options rely on in ChangeItemHueShift.
    /// </summary>
    public void ChangeSkinTone (string skinId)
    {
        if(skinId.Contains("skin_")) {
            Debug.Log("Skin Tone Changed");
             // The skin mesh must have at least four material slots, because indexes 0 to 3 are
             // written; the array is then assigned back as a whole, since changing the returned
             // array alone does not change the renderer.
             Material[] mats = this.skinMesh.sharedMaterials;
            mats[0] = Resources.Load<Material>("Skins/Materials/" +skinId+"_eyelashes");
            mats[1] = Resources.Load<Material>("Skins/Materials/" +skinId);
            mats[2] = Resources.Load<Material>("Skins/Materials/" +skinId+"_lips");
            mats[3] = Resources.Load<Material>("Skins/Materials/" +skinId+"_eyelids");
            this.skinMesh.materials = mats;
        }
    }

    /// <summary>
    /// Each Apply method only picks a target and material slot; the colour itself changes later
    /// when ChangeItemHueShift reads the progress bar.
    /// </summary>
    public void ApplyEyeShade() {

	   this.isMakeUpMode = true;
	   makeupOption = 1;
	  _currentChangedObject = this.skinMesh.gameObject;
   }

    public void ApplyLipStick() {

		this.isMakeUpMode = true;
		makeupOption = 2;
       _currentChangedObject = this.skinMesh.gameObject;
    }

    public void ApplyEyeLashesColor() {

		this.isMakeUpMode = true;
		makeupOption = 3;
		_currentChangedObject = this.skinMesh.gameObject;
    }

    /// <summary>
    /// The eye ball is a separate renderer, so this option switches the target away from the skin
    /// mesh.
    /// </summary>
    public void ApplyEyeBallColor() {

		this.isMakeUpMode = true;
		makeupOption = 4;
		_currentChangedObject = this.eyeBallMesh.gameObject;
    }

    /// <summary>
    /// Reads UIProgressBar.current, the bar whose change triggered this call, and does nothing if
    /// there is no current bar or no target object; the target must have a Renderer component.
    /// </summary>
    public void ChangeItemHueShift() {
        if (UIProgressBar.current != null &&_currentChangedObject!=null) {

		// Outside makeup mode the raw bar value goes to the whole-object material, for example
		// 0.25 stays 0.25; makeup options scale it to degrees, so 0.25 becomes 90.
		if (!isMakeUpMode) {
			_currentChangedObject.GetComponent<Renderer>().material.SetFloat("_HueShift", UIProgressBar.current.value);
		} else {
			if (makeupOption==1) {
				// Slot 3 is the eyelids material set by ChangeSkinTone; Renderer.materials returns
				// per-renderer instances, so only this character's skin is recoloured.
				_currentChangedObject.GetComponent<Renderer>().materials[3].SetFloat("_HueShift", UIProgressBar.current.value*360);
			}
			if (makeupOption==2) {
				_currentChangedObject.GetComponent<Renderer>().materials[2].SetFloat("_HueShift", UIProgressBar.current.value*360);
			}
			if (makeupOption==3) {
				_currentChangedObject.GetComponent<Renderer>().materials[0].SetFloat("_HueShift", UIProgressBar.current.value*360);
			}
			if (makeupOption==4) {
				// The eye ball uses its shared material, so the hue also changes on any other
				// renderer using that material.
				_currentChangedObject.GetComponent<Renderer>().sharedMaterial.SetFloat("_HueShift", UIProgressBar.current.value*360);
			}
		}
       }
    }
    #endregion

   /// <summary>
   /// Picks a random clip from Wow through Cute inclusive and plays it only when none of the sound
   /// manager's one-shot sources is playing, so selection sounds do not stack.
   /// </summary>
   public void PlayRandomSound() {
	    // Random.Range with ints excludes its upper bound, hence the +1 so Cute can be chosen;
	    // this assumes the clip states from Wow to Cute are contiguous in the enum.
	    ClipState clipToPlay = (ClipState)UnityEngine.Random.Range((int)ClipState.Wow,(int)ClipState.Cute + 1);
	    bool playSound = true;

	    NuttySoundManager.Instance.audioSourcesOneShot.ToList().ForEach(x => 
		                 { if(x.isPlaying){playSound=false;}}
		    );

		// After starting the clip, the sound manager is also told which clip is playing so it can
		// adjust the volume for it.
		if(playSound) {
			NuttySoundManager.Instance.PlaySound(clipToPlay);
			  NuttySoundManager.Instance.PlayingWardobeThenLowTheVolume(clipToPlay);
		}
  }



  private void LowVolumeBG() {
  }
}
