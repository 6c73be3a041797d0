/*
 * A draggable toy image whose selfTag ToyDrop compares against its own tag. It follows the pointer
 * during a drag and returns to its start position when released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class ToyDrap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public int selfTag { get; set; } 
    public Image image;
    Vector3 sourePos;
    // Start is called before the first frame update
    void Start()
    {
        sourePos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SetSprite(Sprite sprite, int tag)
    {
        image.sprite = sprite;
        image.SetNativeSize();
        // ToyDrop.OnDrop accepts this toy only if this tag equals its own.
        selfTag = tag;
    }
    public void ResetPosition()
    {
        transform.localPosition = sourePos;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        SoundManager.instance.ResetTime();
        SetDraggedPosition(eventData);

    }
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
     
        // Always returns home; a matching ToyDrop hides the toy instead.
        ResetPosition();
        
    }
    private void SetDraggedPosition(PointerEventData eventData)
    {
        var rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
            rt.position = globalMousePos;

    }
}
