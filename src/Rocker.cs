/*
 * Acts as a two-way joystick. While the pointer is held, each drag step compares x with the
 * previous step and reports LEFT or RIGHT through OnMove, swapping the sprite and shifting the
 * knob sideways. On release the knob returns to its rest position and STOP is reported.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Rocker : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler,
    IDragHandler {
    public delegate void Move(MoveType type);

    public Move OnMove;
    private bool isPointDown;
    public Sprite spriteLeft;
    public Sprite spriteDefault;
    public Sprite spriteRight;
    private Image image;
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

    // Use this for initialization
    void Start() {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update() {
    }

    public void OnPointerDown(PointerEventData eventData) {
        isPointDown = true;
        // Starting point for the first drag comparison.
        first = eventData.position;
        if (eventData.IsPointerMoving()) Debug.Log("移动");
    }

    public void OnPointerUp(PointerEventData eventData) {
        isPointDown = false;
        image.sprite = spriteDefault;
        // Rest position, which lies between the left (-216) and right (-118) positions set in
        // OnDrag.
        transform.localPosition = new Vector3(-170f, -427f, 0f);
        if (OnMove != null) OnMove(MoveType.STOP);
    }

    public void OnPointerExit(PointerEventData eventData) {
    }

    public void OnPointerClick(PointerEventData eventData) {
    }

    public void OnDrag(PointerEventData eventData) {
        if (isPointDown) {
            second = eventData.position;
            // Direction follows only the latest step. Moving from x 300 to 290 reports LEFT, and a
            // step with no change in x reports nothing.
            if (second.x < first.x) {
                image.sprite = spriteLeft;
                transform.localPosition = new Vector3(-216f, -427f, 0f);
                if (OnMove != null) OnMove(MoveType.LEFT);
            }

            if (second.x > first.x) {
                image.sprite = spriteRight;
                transform.localPosition = new Vector3(-118f, -427f, 0f);
                if (OnMove != null) OnMove(MoveType.RIGHT);
            }

            // Updating the reference means a reversal takes effect on the next step, not only
            // after passing the original press point.
            first = second;
        }
    }
}
