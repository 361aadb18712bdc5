/*
 * Ingredient display slot whose isOther left-click hook does nothing.
 */
using UnityEngine;

public class IS_ItemPlace_CraftingNeed : IS_ItemPlace {

    public override void OnMouseClickLeftIndividualDeeper()
    {
        
    }
}
