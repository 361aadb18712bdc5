/*
 * Base for world objects that react to mouse pointing, to mouse buttons, and to the Interact
 * button while a Player-tagged collider is inside their 2D trigger. Update runs the hover and
 * click hooks while pointed at and the interaction hook while the player is near, then the
 * subclass update. Only after that does it refresh mousePointing, so the handlers see the previous
 * frame's pointing state. Subclasses override the Individual hooks.
 */
using UnityEngine;

public class IS_Interactable : MonoBehaviour {

    public Camera whatCamera;
    public bool mousePointing;
    public bool playerIsNear;
    public Collider2D mousePointingCollider;

	void Start () {
        // Runs before the camera default is applied, so a subclass can choose its own camera in
        // StartIndividual.
        StartIndividual();
        if (whatCamera == null)
            whatCamera = Camera.main;
	}
	

	void Update () {

        if (mousePointing)
        {
            OnMouseHover();
            if (Input.GetButtonDown("Fire1"))
                OnMouseClickLeft();
            if (Input.GetButtonDown("Fire2"))
                OnMouseClickRight();
        }

        if (playerIsNear)
        {
            if (Input.GetButtonDown("Interact"))
            {
                OnInteractionButtonClick();
            }
        }


        UpdateIndividual();

        // Without a collider, mousePointing is never recomputed here.
        if (mousePointingCollider != null)
            CheckMousePointing();

	}

    public virtual void CheckMousePointing()
    {
        Vector3 mousePosition = whatCamera.ScreenToWorldPoint(Input.mousePosition);
        // Setting z to the collider's depth makes the bounds test depend only on the mouse's x and
        // y.
        mousePosition.z = mousePointingCollider.gameObject.transform.position.z;
        if (mousePointingCollider.bounds.Contains(mousePosition))
        {
            mousePointing = true;
        }
        else
        {
            mousePointing = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerIsNear = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerIsNear = false;
        }
    }

    public void OnMouseClickLeft()
    {
        OnMouseClickLeftIndividual();
    }

    public void OnMouseClickRight()
    {
        OnMouseClickRightIndividual();
    }

    public void OnMouseHover()
    {
        OnMouseHoverIndividual();
    }

    public void OnInteractionButtonClick()
    {
        OnInteractionButtonClickIndividual();
    }

    public virtual void StartIndividual()
    {
    }

    public virtual void UpdateIndividual()
    {
    }

    public virtual void OnMouseClickLeftIndividual()
    {
    }

    public virtual void OnMouseClickRightIndividual()
    {
    }

    public virtual void OnMouseHoverIndividual()
    {
    }

    public virtual void OnInteractionButtonClickIndividual()
    {
    }
}
