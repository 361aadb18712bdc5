/*
 * Product slot of the crafting screen. When canPick is set by the controller's inventory check, a
 * left click swaps the product onto the mouse like a normal slot, and then ProductPicked consumes
 * the ingredient slots and closes the info panel.
 */
using UnityEngine;

public class IS_ItemPlace_CraftingProduct : IS_ItemPlace {

    public IS_CraftingController craftingController;
    public bool canPick;

    public override void OnMouseClickLeftIndividualDeeper()
    {
        if (canPick && !clickOnlyOneTime && CanIPlace(storage.database.mouseItem.itemID))
        {
            clickOnlyOneTime = true;

            int temp = itemID;
            GetItem(storage.database.mouseItem.itemID);

            storage.database.mouseItem.GetItem(temp);
            craftingController.ProductPicked();

            if (!usedForInventory)
            {
                storageTypesHandler.UpdatePhysicalStorage();
            }
        }

    }


}
