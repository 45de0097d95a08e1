// Stand-in for the GUI animation asset (not the asset): moving an element in shows it, moving it out hides it.
using UnityEngine;

public class GUIAnimSystemFREE
{
    public static GUIAnimSystemFREE Instance { get; } = new GUIAnimSystemFREE();
    public bool m_AutoAnimation = true;
    public void MoveIn(Transform trans, bool isRecursive) => trans.gameObject.SetActive(true);
    public void MoveOut(Transform trans, bool isRecursive) => trans.gameObject.SetActive(false);
}
