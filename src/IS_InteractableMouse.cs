/*
 * Base for UI elements that react to the mouse. MousePointerEnter and MousePointerExit set the
 * pointing flag, and while it is set Update runs the hover hook and the Fire1 and Fire2 click
 * hooks, then the subclass update. Subclasses override the Individual hooks.
 */
using UnityEngine;

public class IS_InteractableMouse : MonoBehaviour {

    public bool mousePointing;

	void Start () {
        StartIndividual();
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

        UpdateIndividual();
	}

    public virtual void MousePointerEnter()
    {
        mousePointing = true;
    }

    public virtual void MousePointerExit()
    {
        mousePointing = false;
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
}
