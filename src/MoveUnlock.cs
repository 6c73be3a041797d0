/*
 * Turns a press and release on this RectTransform into a horizontal swipe. A long enough swipe
 * calls OnMoveHandler and then destroys the panel holding the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveUnlock : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

    public MoveUnlock.MoveHandler OnMoveHandler;

    public enum MoveType{
        Left,
        Right
    }
    public MoveType moveType;

    float offsetX;
    float beginPosX;
    float endPosX;

    // Use this for initialization
    void Start()
    {
        // Half the button's width is the minimum swipe distance; a 200-wide button needs a swipe
        // of more than 100 units.
        offsetX = GetComponent<RectTransform>().rect.width / 2;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 mousePos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera,out mousePos);
        beginPosX = mousePos.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector2 mousePos = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out mousePos);
        endPosX = mousePos.x;

        // On Android every release triggers the handler and closes the panel, whatever the
        // distance.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (OnMoveHandler != null)
            {
                OnMoveHandler();
            }
                Close();
        }
        else
        {
            if (moveType == MoveType.Left)
            {
                // For Left, the pointer must end left of where it started. Pressing at x 60 and
                // releasing at -50 gives 110, which passes a 100 threshold.
                if (beginPosX - endPosX > offsetX)
                {
                    if (OnMoveHandler != null)
                    {
                        OnMoveHandler();
                    }
                    Close();
                }
            }
            else if (moveType == MoveType.Right)
            {
                if (endPosX - beginPosX > offsetX)
                {
                    if (OnMoveHandler != null)
                    {
                        OnMoveHandler();
                    }
                    Close();
                }
            }
        }
    }

    public void Close()
    {
        // Destroys the grandparent object; for the pay panel's ShareBtn, that is the panel itself.
        Destroy(transform.parent.parent.gameObject);
    }

    public delegate void MoveHandler();
}
