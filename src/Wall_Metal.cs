/*
 * Pillar that overrides its selection, click, update and camera hooks to do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wall_Metal : Pillar
{

    public override void CheckForUpdate()
    {

    }
    public override void SelectUnit()
    {


    }
    public override void MoveCamera()
    {

    }
    public override void OnClick()
    {


    }

  
}
