/*
 * A draggable image carrying a number, num, that TimeDrop compares against its own. It follows the
 * pointer during a drag and returns to its start position at scale 1 when released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TimeDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  
    Image  image;
    public int num;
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
    public void SetInfo(Sprite sprite ,int timeNum)
    {
        // The Image is fetched here rather than in Start, so SetInfo works even if it runs before
        // Start.
        image = GetComponent<Image>();
        image.sprite = sprite;
        image.SetNativeSize();
        num = timeNum;
    }
    public void ResetPosition()
    {    
        // sourePos is recorded in Start.
        transform.localPosition = sourePos;
        transform.localScale = new Vector3(1, 1, 1);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    
    }
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Always returns home; a matching TimeDrop hides it instead.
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
