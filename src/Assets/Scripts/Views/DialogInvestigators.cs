using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows every investigator plus the selected one's stats and inventory. Textures are pushed into
/// the materials on Show and removed again once the hide animation ends.
/// </summary>
public class DialogInvestigators : DialogBase{
	
	// Why did I add these to the dialog and not separate them into a view?
	public InvestigatorSelectBigView[] bigInvestigatorSelect;
	
	public Material matInvestigatorAtlas;
	public Material matSelectedInvestigator;
	
	public SpriteText	textInvestigatorName;
	public CircularProgressView	progressSanity;
	public SpriteText	textSanity;
	
	public CircularProgressView	progressStamina;
	public SpriteText	textStamina;
	
	public SpriteText		textAbilityTitle;
	public SpriteText		textAbilityDescription;
	
	public SpriteText		textTrophyCount;

	public InventoryListView	listInventoryView;
	public SpriteText		textSelectedInventoryTitle;
	public SpriteText 		textSelectedInventoryDescription;
	
	public PackedSprite		imageSelectedInventoryType;
	public PackedSprite		imageSelectedInventoryEffectIcon;

	/// <summary>
	/// Kept false during automatic loading so InventorySelected plays its sound only for user
	/// picks.
	/// </summary>
	private bool initialized;
	
	private void Start() {
		this.listInventoryView.ItemSelected += this.InventorySelected;
		foreach (InvestigatorSelectBigView current in bigInvestigatorSelect) {
			current.Selected += this.InvestigatorButtonSelected;
		}
	}
	
	/// <summary>
	/// Reloads the textures on resume. initialized drops during the reload so that selecting the
	/// first item stays silent.
	/// </summary>
	private void OnApplicationPause(bool isPaused) {
		if (isPaused == false) {
			this.initialized = false;
			this.LoadTextures();
			this.initialized = true;
		}
	}
	
	public override void Show() {
		
		this.initialized = false;
		// Instead of having a ton of resources in memory just make a ton of materials that load in their respective materials when on :)
		ResourceWrapper.Instance.SetMaterialTexture("Textures/InvestigatorsDialog", this.matInvestigatorAtlas);

		base.gameObject.SetActiveRecursively(true);
		
		// Taken from the current position, so the dialog slides in to wherever it sits now.
		this.vDefaultPos = base.gameObject.transform.localPosition;
		
		Vector3 vOffscreenPos = this.vDefaultPos;
		vOffscreenPos.y += kDefaultShowYOffset;
		
		AnimatePosition.Do(base.gameObject, EZAnimation.ANIM_MODE.FromTo, vOffscreenPos, base.gameObject.transform.localPosition, EZAnimation.linear, kDefaultShowDuration, 0.0f, null, null);
		
		
		// Load the data from the gameModel.
		GameModel model = GameModel.Instance;

		List<Investigator> investigatorList = model.GetAllInvestigators();
		// More investigators than slots aborts setup early. initialized then stays false and no
		// bio is loaded.
		if (investigatorList.Count > this.bigInvestigatorSelect.Length) {
			Debug.Log("DialogInvestigators.LoadModel() - Number of investigators in model ("+investigatorList.Count+") does not match view's length ("+this.bigInvestigatorSelect.Length+")");
			return;
		}
		
		Investigator activeInvestigator = model.ActiveInvestigator;
	
		// Slots past the model's count get LoadModel(null) so they show nothing.
		for (int x = 0; x < this.bigInvestigatorSelect.Length; x++) {
			
			// Dialog accounts for more than one player.
			if (x >= investigatorList.Count) {
				// If its past, still nullify case [2,4] players in 4 player mode.
				this.bigInvestigatorSelect[x].LoadModel(null);		
			}
			// This is a valid model
			else {
				this.bigInvestigatorSelect[x].LoadModel(investigatorList[x]);		
				// This is the Selected Investigator
				if (investigatorList[x] == activeInvestigator) {
					// Select this investigator.
					this.bigInvestigatorSelect[x].SetSelected(true);
				}			
			}
		}
		
		// Configure the selected investigator bio on the bottom half.
		this.LoadInvestigatorAsSelected(activeInvestigator);
		
		// FLIRT WITH ME!
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorsAppear);
		// Set last so that none of the selections made above played a sound.
		this.initialized = true;
	}
	
	protected override void AnimateHide() {
		base.AnimateHide();
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorsHide);
	}
	
	protected override void AnimationDelegateHideAnimationDone(EZAnimation anim) {
		base.AnimationDelegateHideAnimationDone(anim);
		
		// Runs after the base hide completes, so the textures stay in place for the whole
		// slide-out.
		this.UnloadTextures();
	}
	
	protected void InvestigatorButtonSelected(InvestigatorSelectBigView selectedView) {
		// Play the audio sound!
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorsSelected);
		this.initialized = false;
		this.LoadInvestigatorAsSelected(selectedView.Model);
		this.initialized = true;
	}
	
	protected void LoadInvestigatorAsSelected(Investigator activeInvestigator) {
		
		// Load the model, texture.
		string investigatorTexturePath = QuickIconView.ConvertInvestigatorToResourceName(activeInvestigator.ID, true);
		// This material is shared across selections, so each pick replaces the previous portrait
		// texture.
		ResourceWrapper.Instance.SetMaterialTexture(investigatorTexturePath, this.matSelectedInvestigator);
		
		// Load Name and Sanity/stamina info
		this.textInvestigatorName.Text = activeInvestigator.Name;
		
		// For example, 3 of 4 sanity gives 0.75. Because both sides are floats, a max of 0 yields
		// NaN or infinity instead of throwing.
		float sanityPer 	= ((float)activeInvestigator.CurrentSanity / (float)activeInvestigator.MaxSanity);
		this.textSanity.Text 	= activeInvestigator.CurrentSanity +"/"+activeInvestigator.MaxSanity;
		this.progressSanity.SetPercent(sanityPer);
		
		float staminaPer	= ((float)activeInvestigator.CurrentStamina / (float)activeInvestigator.MaxStamina);
		this.textStamina.Text 	= activeInvestigator.CurrentStamina +"/"+ activeInvestigator.MaxStamina;
		this.progressStamina.SetPercent(staminaPer);

		// Ability Text
		this.textAbilityTitle.Text 		= activeInvestigator.GameTextTitle;
		this.textAbilityDescription.Text 	= activeInvestigator.GameText;	
		
		// Trophy Count
		this.textTrophyCount.Text = activeInvestigator.Trophies.ToString();

		// Inventory List
		List<InventoryItem> inventory = activeInvestigator.GetAllInventoryItems();
		this.listInventoryView.PopulateList(inventory);
		// All outlines are cleared before InventorySelected marks the first item below.
		this.listInventoryView.DisableAllOutlines();
		
		// Select the first item.
		if (inventory.Count > 0) {
			this.InventorySelected(inventory[0]);
		}
		else {
			// An empty inventory takes the null path, which blanks the detail panel.
			this.InventorySelected(null);
		}
	}
	
	
	// Load the text and description for the inventory item selected.
	protected void InventorySelected(InventoryItem itemSelected) {
		// NO HIGHLIGHT, NO INFO.
		if (itemSelected == null) {
			// Have the right elements present
			this.textSelectedInventoryTitle.Text 		= string.Empty;
			this.textSelectedInventoryDescription.Text 	= string.Empty;	
			
			// Hide the other image elements.
			this.imageSelectedInventoryType.PlayAnim("Nothing");
			this.imageSelectedInventoryEffectIcon.Hide(true);
			
			return;
		}
		
		// Automatic selections run with initialized false, so only clicks make a sound.
		if (initialized)
			AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogInvestigatorsInventorySelected);
		
		this.listInventoryView.ShowInventoryItemSelected(itemSelected);
		
		this.textSelectedInventoryTitle.Text 		= itemSelected.Name;
		this.textSelectedInventoryDescription.Text 	= itemSelected.GameText;	
		
		// Shown again here because the null path hides it.
		this.imageSelectedInventoryEffectIcon.Hide(false);
		QuickIconView.LoadEffectIconForInventory(itemSelected, this.imageSelectedInventoryEffectIcon);
		
		// Display the item's icon
		switch (itemSelected.Type) {
			case InventoryItem.InventoryType.CommonItem:
				this.imageSelectedInventoryType.PlayAnim("Common");
				break;
			
			case InventoryItem.InventoryType.Spell:
				this.imageSelectedInventoryType.PlayAnim("Spell");
				break;

			case InventoryItem.InventoryType.UniqueItem:
				this.imageSelectedInventoryType.PlayAnim("Unique");
				break;
			
			case InventoryItem.InventoryType.Clue:
				this.imageSelectedInventoryType.PlayAnim("Clue");
				break;
			
			default:
				// Unknown types show the same "Nothing" art as an empty selection.
				this.imageSelectedInventoryType.PlayAnim("Nothing");
				break;
			
		}
	}
	
	protected void LoadTextures() {
		// Load the current texture
		ResourceWrapper.Instance.SetMaterialTexture("Textures/InvestigatorsDialog", matInvestigatorAtlas);
		// Reads the model's ActiveInvestigator, not the one last clicked in this dialog.
		this.LoadInvestigatorAsSelected(GameModel.Instance.ActiveInvestigator);
	}
	
	protected void UnloadTextures() {
		// Show, LoadTextures and LoadInvestigatorAsSelected set these again before the next use.
		this.matInvestigatorAtlas.mainTexture = null;
		this.matSelectedInvestigator.mainTexture = null;
		
		foreach (InvestigatorSelectBigView current in this.bigInvestigatorSelect) {
			current.Cleanup();
		}
	}
}
