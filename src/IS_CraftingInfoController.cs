/*
 * Animates the recipe info panel's width. Open grows its x scale toward 1 and Close shrinks it
 * toward 0, each over originalTime seconds. Open and Close cancel each other's animation, and
 * CloseImmediately skips it entirely.
 */
using UnityEngine;

public class IS_CraftingInfoController : MonoBehaviour {

    public bool isClosing;
    public bool isOpening;
    public RectTransform rectTransform;
    public float time;
    public float originalTime;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if (isOpening)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
                // Lerps from the target toward the current scale by the remaining time fraction,
                // so the panel eases in. Once time falls below zero the clamped fraction is 0, and
                // the scale lands exactly on the target.
                rectTransform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), rectTransform.localScale, time / originalTime);
            }
            else
            {
                isOpening = false;
            }
        }

        if (isClosing)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
                rectTransform.localScale = Vector3.Lerp(new Vector3(0f, 1f, 1f), rectTransform.localScale, time / originalTime);
            }
            else
            {
                isClosing = false;
            }
        }
	}

    public void Open()
    {
        isClosing = false;
        time = originalTime;
        isOpening = true;
    }

    public void Close()
    {
        isOpening = false;
        time = originalTime;
        isClosing = true;
    }

    public void CloseImmediately()
    {
        time = 0f;
        isOpening = false;
        isClosing = false;
        rectTransform.localScale = new Vector3(0f, 1f, 1f);
    }
}
