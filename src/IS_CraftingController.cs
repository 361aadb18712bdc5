/*
 * Drives the crafting screen. The active theme's recipes fill the choice slots, and the selected
 * recipe's product and ingredients are shown in the product and need slots. Every frame Update
 * clamps the indices, refreshes those slots and the title, and reruns the inventory check. That
 * check stores the matched inventory slot indices in picked and sets the product slot's canPick.
 * When the product is taken, ProductPicked empties those slots, so it relies on the picked list
 * from the latest check.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class IS_CraftingController : MonoBehaviour {
	public int currentTheme;
	public int currentSelectedRecipe;
	public List<IS_CraftingTheme> recipesThemes;
	public IS_ItemsStorage inventoryStorage;
	public IS_ItemPlace_CraftingProduct productPlace;
	public List<IS_ItemPlace_CraftingNeed> needsPlaces;
    /// <summary>
    /// Warning overlays, one per need slot by index; CheckIfEnough shows those for unmet
    /// ingredients and hides the rest.
    /// </summary>
    public List<GameObject> notEnoughColors;
    public Text recipeTitleText;

	public Text craftingThemeText;
	public List<IS_ItemPlace_PossibilityPlace> possibilityPlaces;
	/// <summary>
	/// Inventory slot indices claimed by the latest CheckIfEnough, one per matched ingredient.
	/// </summary>
	private List<int> picked;
    public IS_CraftingInfoController craftingInfoController;
	
	void Start () {
        productPlace.craftingController = this;
		UpdateGraphics ();
	}
	
	void Update () {

		UpdateCraftingInfo ();
        recipeTitleText.text = inventoryStorage.database.items[recipesThemes[currentTheme].recipes[currentSelectedRecipe].product].title;
	
	}

	/// <summary>
	/// Clamps instead of wrapping, so NextTheme on the last theme stays there; the recipe index is
	/// clamped against the recipe count of the theme that is current after the first clamp.
	/// </summary>
	public void FixThemeIndex()
	{
		if (currentTheme < 0) {
			currentTheme = 0;
		}
		if (currentTheme > recipesThemes.Count - 1) {
			currentTheme = recipesThemes.Count - 1;
		}

		if (currentSelectedRecipe < 0) {
			currentSelectedRecipe = 0;
		}
		if (currentSelectedRecipe > recipesThemes [currentTheme].recipes.Count - 1) {
			currentSelectedRecipe = recipesThemes [currentTheme].recipes.Count - 1;
		}
	}

	public void NextTheme()
	{
		// The old theme object is hidden before the index moves, and the new one is shown only
		// after clamping.
		recipesThemes [currentTheme].gameObject.SetActive (false);
		currentTheme ++;
		FixThemeIndex ();
		recipesThemes [currentTheme].gameObject.SetActive (true);
		UpdateGraphics ();
	}

	public void PreviousTheme()
	{
		recipesThemes [currentTheme].gameObject.SetActive (false);
		currentTheme --;
		FixThemeIndex ();
		recipesThemes [currentTheme].gameObject.SetActive (true);
		UpdateGraphics ();
	}

	public void UpdateGraphics()
	{
		craftingThemeText.text = recipesThemes [currentTheme].name;
		// Fills one choice slot per recipe and hides the rest up to eight, so possibilityPlaces
		// needs eight entries and a theme can have at most eight recipes.
		for (int x = 0; x < recipesThemes[currentTheme].recipes.Count; x++) {
			possibilityPlaces [x].gameObject.SetActive (true); 
			possibilityPlaces [x].GetItem (recipesThemes[currentTheme].recipes[x].product);
		}
		for (int x = recipesThemes [currentTheme].recipes.Count; x < 8; x++) {
			possibilityPlaces [x].gameObject.SetActive (false); 
		}
	}

	public void UpdateCraftingInfo()
	{
		FixThemeIndex ();

		productPlace.GetItem(recipesThemes [currentTheme].recipes [currentSelectedRecipe].product);
		// Need slots past the recipe's ingredient count get -1, which shows them empty.
		for (int x = 0; x < needsPlaces.Count; x++) {
			if (x < recipesThemes [currentTheme].recipes [currentSelectedRecipe].needs.Count) {
				needsPlaces [x].GetItem (recipesThemes [currentTheme].recipes [currentSelectedRecipe].needs [x]);
			} else {
				needsPlaces [x].GetItem (-1);
			}
		}

		CheckIfEnough ();
	}

	/// <summary>
	/// The first pass claims, for each ingredient, the first inventory slot holding that item that
	/// is not yet claimed. The second pass checks that every ingredient has its own claimed slot.
	/// With needs [4,4] and item 4 in slots 0 and 2, picked is [0,2] and canPick is true. If only
	/// slot 0 holds item 4, the second 4 finds no unused claim and canPick becomes false.
	/// </summary>
	public void CheckIfEnough()
	{
		picked = new List<int> ();
		bool isPickable = false;

		for (int x = 0; x < recipesThemes [currentTheme].recipes [currentSelectedRecipe].needs.Count; x++) {
            notEnoughColors[x].SetActive(true);
            for (int y = 0; y < inventoryStorage.itemPlaces.Count; y++) {
				if (inventoryStorage.itemPlaces[y].itemID == recipesThemes[currentTheme].recipes[currentSelectedRecipe].needs[x])
				{
					isPickable = true;
					for (int z = 0; z < picked.Count; z ++)
					{
						if (picked[z] == y)
						{
							isPickable = false;
							break;
						}
					}

					if (isPickable)
					{
                        notEnoughColors[x].SetActive(false);
						picked.Add (y);
						break;
					}
				}
			}
		}

        for (int x = recipesThemes[currentTheme].recipes[currentSelectedRecipe].needs.Count; x < needsPlaces.Count; x++) {
            notEnoughColors[x].SetActive(false);
        }


		// Marks which claimed slots the second pass has already matched to an ingredient.
		List<bool> pickedBool = new List<bool>();
		for (int x = 0; x < picked.Count; x ++) {
			pickedBool.Add(false);		
		}

		for (int x = 0; x < recipesThemes[currentTheme].recipes[currentSelectedRecipe].needs.Count; x ++) {
			for (int y = 0; y < picked.Count; y++) {
				if (recipesThemes [currentTheme].recipes [currentSelectedRecipe].needs [x] == inventoryStorage.itemPlaces [picked [y]].itemID && !pickedBool [y]) {
					pickedBool [y] = true;
					break;
				}
				if (y == picked.Count - 1) {
					productPlace.canPick = false;
					return;
				}
			}
			// No claims at all means an ingredient is missing, because the inner loop above never
			// ran.
			if (picked.Count == 0) {
				productPlace.canPick = false;
				return;
			}
		}

		// Also reached by a recipe with no ingredients.
		productPlace.canPick = true;
	}

	public void ProductPicked()
	{
		// Consumes the ingredients by emptying the claimed inventory slots.
		for (int x = 0; x < picked.Count; x++) {
			inventoryStorage.itemPlaces [picked [x]].GetItem (-1);
		}
        FindObjectOfType<GameStatistics>().itemsCrafted++;
        craftingInfoController.Close();
	}

    /// <summary>
    /// Opens the info panel and shows the chosen recipe at once instead of waiting for the next
    /// Update; recipeID indexes the current theme's recipes.
    /// </summary>
    public void GetNewRecipeInfo(int recipeID)
    {

        craftingInfoController.Open();
        currentSelectedRecipe = recipeID;
        UpdateCraftingInfo();
    }

}
