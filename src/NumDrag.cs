/*
 * Draggable number tile that follows the pointer while dragged and returns to its resting spot
 * when released; NumDrop accepts it when the numbers match.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class NumDrag : MonoBehaviour,IDragHandler,IEndDragHandler,IBeginDragHandler {

    /// <summary>
    /// Called with true when a drag starts and with false when it ends.
    /// </summary>
    public delegate void Operation(bool active);
    public Operation OnOperation;

    [HideInInspector]
    public Vector3 sourePos = Vector3.zero;
    [HideInInspector]
    public Vector3 movePos = Vector3.zero;

    public int num;
    public Sprite sprite;

    public DOTweenAnimation doTweenAnim;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnOperation != null)
        {
            OnOperation(true);
        }
        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Every release snaps the tile back to movePos and plays the error sound.
        transform.position = movePos;
        SoundManager.instance.PlayOperateSound("error");

        if (OnOperation != null)
        {
            OnOperation(false);
        }
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            // Places the tile at the pointer's world point on its own RectTransform plane. If the
            // conversion fails, the tile stays put.
            rt.position = globalMousePos;
        }
    }

    public void MoveAnim()
    {
        // A zero sourePos is treated as unset, so a tile starting at the local origin is not
        // reset.
        if (sourePos!=Vector3.zero)
        {
            transform.localPosition = sourePos;
        }
        float y = gameObject.transform.position.y;
        // Tweens the world y to its negative, for example from 3 to -3 over one second, and
        // records the end point as movePos on completion.
        transform.DOMoveY(-y, 1f, false).OnComplete( ()=> {
            movePos = transform.position;
        });
    }

    // Use this for initialization
    void Start()
    {
        sourePos = transform.localPosition;
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
