/*
 * Base for selectable units: selecting makes this GameManager's selected object and then calls
 * OnClick; subclasses must supply MoveCamera.
 */
using UnityEngine;

public abstract class Unit : MonoBehaviour
{

    public bool dragging;
    public bool rotating;
    
    public virtual void SelectUnit()
    {
        GameManager.s.ObjectSelected = this;
        OnClick();
    }

    public virtual void CheckForUpdate()
    {

    }

    public abstract void MoveCamera();

    public virtual void OnClick()
    {

    }

    public virtual void OnDeselect()
    {

    }
}
