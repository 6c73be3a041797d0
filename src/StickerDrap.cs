/*
 * Makes a sticker image draggable: it follows the pointer during a drag and snaps back to where it
 * started when released. While dragged, the image is scaled to 1.5x and bgImg is shown.
 * OnShowSelectBox is told true at drag start and false at drag end. isDarg gates all three drag
 * callbacks, and ResetPosition depends on the start position that Start records.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StickerDrap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void ShowSelectBox(bool active);
    public ShowSelectBox OnShowSelectBox;
    public Image image;
    public Image bgImg;
    Vector3 sourePos;
    public bool isDarg = true;
    // Start is called before the first frame update
    void Start()
    {
        // The Image is re-read from this object at Start, replacing whatever was assigned in the
        // inspector.
        image = GetComponent<Image>();
        sourePos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetSprite(Sprite sprite)
    {
        // bgImg stays hidden at rest; OnBeginDrag shows it again only for the duration of a drag.
        bgImg.gameObject.SetActive(false);
        image.sprite = sprite;
       
    }

    public void ResetPosition()
    {
        transform.localPosition = sourePos;
        // Undoes the 1.5x enlargement applied in OnBeginDrag.
        image.transform.localScale = new Vector3(1, 1, 1);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isDarg)
        {
            return;
        }
        SetDraggedPosition(eventData);
        bgImg.gameObject.SetActive(true);
        image.transform.localScale = new Vector3(1.5f,1.5f,1);
        OnShowSelectBox(true);

    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!isDarg)
        {
            return;
        }
        SetDraggedPosition(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDarg)
        {
            return;
        }
        bgImg.gameObject.SetActive(false);
        // The sticker returns home on every release, wherever it was dropped.
        ResetPosition();
        if (OnShowSelectBox != null)
        {
            OnShowSelectBox(false);
        }

    }
    private void SetDraggedPosition(PointerEventData eventData)
    {
        var rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Converts the screen pointer into a world point on this RectTransform's plane using the
        // press camera; if that fails, the sticker keeps its last position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
            rt.position = globalMousePos;
    }
}
