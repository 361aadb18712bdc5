/*
 * Recipe choice slot: either mouse button selects recipe recipeID in the crafting controller and
 * opens its info panel.
 */
using UnityEngine;

public class IS_ItemPlace_PossibilityPlace : IS_ItemPlace {

    public IS_CraftingController craftingController;
    public bool canPick;

    public int recipeID;

    public override void OnMouseClickLeftIndividualDeeper()
    {
        craftingController.GetNewRecipeInfo(recipeID);
    }
    public override void OnMouseClickRightIndividualDeeper()
    {
        craftingController.GetNewRecipeInfo(recipeID);
    }
}
