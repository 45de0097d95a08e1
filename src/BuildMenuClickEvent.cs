/*
 * On pointer release, reads the text of the first child's Text component as the ID and prints it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildMenuClickEvent : EventTrigger
{
    string ID;
    Text usages;


    public override void OnPointerUp(PointerEventData eventData)
    {
       
        usages = transform.GetChild(0).GetComponent<Text>();
        ID = usages.text;
  
        print(ID);
    }


}
