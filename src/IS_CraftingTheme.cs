/*
 * Defines a recipe as needed item IDs plus a product item ID, and a theme component that groups
 * recipes under the name the crafting screen shows.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IS_CraftingRecipe
{
	public List<int> needs;
	public int product;
}


public class IS_CraftingTheme : MonoBehaviour {

	public List<IS_CraftingRecipe> recipes;
    [TextArea(1,10)]
    public string Note = "Never use more than 6 recipe ingridients";

    public string name = "default name";

	void Start () {
	
	}
	

	void Update () {
	
	}
}
