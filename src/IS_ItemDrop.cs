/*
 * Marks a world object as a pickable drop carrying the item ID it gives.
 */
using UnityEngine;

public class IS_ItemDrop : MonoBehaviour {
    
    public int itemID;

	void Start () {
        
    }

    void Update()
    {

    }

    public void UpdateGraphics() {
    }
}
