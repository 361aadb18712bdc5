/*
 * Opens and closes the combined inventory and crafting screen from the OpenInventory button or a
 * UI button, except while the game menu is paused. Opening slows time to a fifth, switches to
 * inventory mouse mode and hides the touch look controls. Closing reverses that, snaps the recipe
 * panel shut and hands back whatever the mouse holds. While a storage is open, Open and Close do
 * nothing until CloseStorage runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class IS_FullInventory : MonoBehaviour {

    public GameObject craftingPart;
    public GameObject fullInventoryPart;
    public IS_CraftingController craftingController;
    public IS_Inventory playerInventory;
    public IS_MouseItem mouseItem;
    public Image mobileLookImage;
    public GameObject selectItemsButtons;
    public bool isOpened;
    public bool storageIsOpened;

	void Start () {
        // Closing at start sets the closed state: normal time, game mouse mode and hidden panels.
        Close ();
	}
	

	void Update () {
	    if (Input.GetButtonDown ("OpenInventory") && !InGameMenuHandler.inPause) {
			if (isOpened)
			{
				Close();
			}
			else
			{
				Open();
			}
		}
	}

    public void ClickedInventoryButton()
    {
        if (!InGameMenuHandler.inPause)
        {
            if (isOpened)
            {
                Close();
            }
            else
            {
                Open();
            }
        }
    }

    public void Close()
    {
        if (!storageIsOpened)
        {
            Time.timeScale = 1f;
            IS_MouseLockController.EnterGame();
            craftingController.craftingInfoController.CloseImmediately();
            craftingPart.SetActive (false);
			fullInventoryPart.SetActive (false);
			isOpened = false;
			// The mouse item goes into the first free inventory slot that accepts it; if there is
			// none, the mouse item's DropItem is called instead.
			if (playerInventory.storage.GetItem (mouseItem.itemID))
			{
				mouseItem.GetItem (-1);
			}
			else
			{
				mouseItem.DropItem ();
			}
            mobileLookImage.enabled = true;
            selectItemsButtons.SetActive(true);
        }

    }

    public void CloseStorage()
    {
        IS_MouseLockController.EnterGame();
        isOpened = false;
		storageIsOpened = false;
    }

    public void Open()
    {
        if (!storageIsOpened)
        {
            Time.timeScale = 0.2f;
            IS_MouseLockController.EnterInventory();
            craftingPart.SetActive(true);
            fullInventoryPart.SetActive(true);
            isOpened = true;
            mobileLookImage.enabled = false;
            selectItemsButtons.SetActive(false);
        }

    }

    public void OpenStorage()
    {
        IS_MouseLockController.EnterInventory();
        isOpened = true;
		storageIsOpened = true;
    }
}
