/*
 * Represents one owned card type in a horizontal scroll list and places it into cardCombiner's
 * slots. ApplyValue sets the type and count and builds the card visual. A tap, or a mostly
 * vertical drag released over a DragDropContainer, calls ClikToSlot, which asks cardCombiner to
 * fill a slot and lowers the count; BackToScrollItem gives one copy back. Holding the press for
 * 0.2 seconds shows an info card through Update instead, and that release fills no slot.
 * dragDropStr, timerPress, onDrag and showInfo carry the press state from OnPress through OnDrag
 * and Update to Drop.
 */
using UnityEngine;
using System.Collections;

public class cardCombiner_scrollItem : MonoBehaviour
{
    /// <summary>
    /// Press state: "countDrag" after a press, "startDrag" once the card is lifted out of the list,
    /// and "alreadyDrop" after a tap has filled a slot, so Drop does not fill a second one.
    /// </summary>
    string dragDropStr = string.Empty;
    private GameObject goCard;
    public GameObject goYellow;
    public UILabel txSum;
    private float absXPoint, absYPoint;
    private Vector3 posBeforeDrag;

    public int typeMonkeyCard;
    public int amountMonkeyCard;

    public GameObject bigCardPrefab;

    public void ApplyValue(int typeCard, int sumCard)
    {
        typeMonkeyCard = typeCard;
        amountMonkeyCard = sumCard;
        // The yellow badge and count label appear only for two or more copies.
        if (amountMonkeyCard <= 1)
        {
            goYellow.SetActive(false);
            txSum.gameObject.SetActive(false);
        }
        else
        {
            goYellow.SetActive(true);
            txSum.gameObject.SetActive(true);
            txSum.text = amountMonkeyCard.ToString();
        }

        // Card types are 1-based, so type 3 uses collections[2].
        GameObject bigCard = bigCardPrefab.GetComponent<CardCollections>().collections[typeMonkeyCard-1];
        goCard = NGUITools.AddChild(gameObject, bigCard) as GameObject;
        goCard.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        goCard.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    void ClikToSlot(GameObject go)
    {
        // The count drops only when FillCardSlot reports that the card was placed.
        if (cardCombiner.instance.FillCardSlot(typeMonkeyCard,name))
        {
            amountMonkeyCard -= 1;
            // At zero the item is removed through cardCombiner, which finds it by this
            // GameObject's name.
            if (amountMonkeyCard <= 0)
            {
                cardCombiner.instance.RemoveThisItemScroll(name);
            }
            else if(amountMonkeyCard > 0 && amountMonkeyCard <= 1)
            {
                goYellow.SetActive(false);
                txSum.gameObject.SetActive(false);
            }
            else
            {
                goYellow.SetActive(true);
                txSum.gameObject.SetActive(true);
                txSum.text = amountMonkeyCard.ToString();
            }
        }
    }

    public void BackToScrollItem()
    {
        amountMonkeyCard += 1;
        // Going from 0 to 1 means the item was hidden, so it is shown again and the list is
        // re-packed.
        if (amountMonkeyCard == 1)
        {
            gameObject.SetActive(true);
            goYellow.SetActive(false);
            txSum.gameObject.SetActive(false);
            cardCombiner.instance.RearrangeScrollItem();
        }
        else if (amountMonkeyCard > 1)
        {
            goYellow.SetActive(true);
            txSum.gameObject.SetActive(true);
            txSum.text = amountMonkeyCard.ToString();
        }
    }

    public bool onDrag = false;
    void OnDrag(Vector2 delta)
    {
        timerPress = 0;
        onDrag = true;
        if (dragDropStr == "countDrag")
        {
            absXPoint = Mathf.Abs(delta.x);
            absYPoint = Mathf.Abs(delta.y);
            // Only a mostly vertical delta lifts the card out. A mostly horizontal delta leaves
            // the state at "countDrag", so the next delta is tested again.
            if (absYPoint > absXPoint)
            {
                // The collider is turned off so the pointer hit read in Drop is whatever lies
                // under the card, not the card itself.
                gameObject.transform.parent = DragDropRoot.root;
                Vector3 lokalPoint = gameObject.transform.localPosition;
                lokalPoint.z = -1f;
                gameObject.transform.localPosition = lokalPoint;

                gameObject.GetComponent<BoxCollider>().enabled = false;
                NGUITools.MarkParentAsChanged(gameObject);
                dragDropStr = "startDrag";
                if (tutorialScene.instance != null)
                {
                    tutorialScene.instance.MoveAnimHandAway();
                }
            }
        }
        else if (dragDropStr == "startDrag")
        {
            gameObject.transform.localPosition += (Vector3)delta;
        }
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            dragDropStr = "countDrag";
            posBeforeDrag = transform.localPosition;
            // A positive timerPress starts the long-press count in Update. On first login it is
            // kept at 0, so no info card appears.
            timerPress += Time.deltaTime;
            if (GlobalDefine.Instance.FIRST_LOGIN)
                timerPress = 0;
        }
        else
        {
            // The long press already showed the info card, so this release fills no slot.
            if (showInfo)
            {
                timerPress = 0;
                if (gameObject.activeSelf)
                    StartCoroutine(EnableColliderAgain());
            }
            else
            {
                timerPress = 0;
                // A release with no drag is a tap and fills a slot at once. Setting "alreadyDrop"
                // keeps Drop from filling a second one.
                if (!onDrag)
                {
                    dragDropStr = "alreadyDrop";
                    ClikToSlot(gameObject);
                }
            }
            onDrag = false;

            Drop();
            showInfo = false;
        }
    }

    void Drop()
    {
        // The hit is read before BackToPosition turns this item's collider back on.
        Collider col = UICamera.lastHit.collider;
        DragDropContainer container = col != null ? col.gameObject.GetComponent<DragDropContainer>() : null;
        BackToPosition();
        if (dragDropStr == "startDrag")
        {
            if (container != null)
            {
                ClikToSlot(gameObject);
            }
        }

        if (cardCombiner.instance != null)
        {
            cardCombiner.instance.HideInfoCard();
        }
    }

    float timerPress = 0;
    void Update()
    {
        if (timerPress > 0)
        {
            timerPress += Time.deltaTime;
            // Example: with 0.05 s frames, the press adds 0.05 and three Update calls reach 0.2.
            // The info card then shows once, because timerPress is reset to 0.
            if (timerPress >= 0.2f)
            {
                if (cardCombiner.instance != null)
                {
                    cardCombiner.instance.ShowInfoCard(typeMonkeyCard,transform.position);
                    timerPress = 0;
                    showInfo = true;
                }
            }
        }
    }

    private bool showInfo = false;
    
    IEnumerator EnableColliderAgain()
    {
        yield return new WaitForEndOfFrame();
        showInfo = false;
        if (cardCombiner.instance != null)
        {
            cardCombiner.instance.HideInfoCard();
        }
    }

    void BackToPosition()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        // Returns the item to cardCombiner's grid at the position saved when the press began.
        transform.parent = cardCombiner.instance.gridParent.transform;
        gameObject.transform.localPosition = posBeforeDrag;
        NGUITools.MarkParentAsChanged(gameObject);
    }
}
