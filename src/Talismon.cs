/*
 * Queued talisman icon that keeps its sprite for restoring and removes its rune from the queue by
 * sibling index unless the bow has fired.
 */
using UnityEngine;
using UnityEngine.UI;

public class Talismon : MonoBehaviour
{
    public Image image;
    Sprite sprite;
    public string ID;
    public void SetTalismanSpriteInQueue(Sprite sprite,string id) {
        this.sprite = sprite;
        image.sprite = sprite;
        ID = id;
    }

    public void RestoreSpriteOnNewArrow() {
        image.sprite = sprite;
    }

    public void RemoveFromQueue() {
        if (!CupidController.s._bow.fired) {
            AbilityManager.s.RemoveRuneFromQueue(transform.GetSiblingIndex(), ID);
        }

        // The fire button's parent is hidden on every removal, fired or not.
        FireButton.s.transform.parent.gameObject.SetActive(false);
    }
}
