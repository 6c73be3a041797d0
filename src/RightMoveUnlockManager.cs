/*
 * Turns a horizontal swipe inside this rect into an unlock. The press and release points are
 * converted to local x. A rightward swipe longer than half the rect's width calls Pay on the
 * MainUI found on MainPanel and then destroys the panel two levels up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RightMoveUnlockManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    private float offsetX;
    private float beginPosX;
    private float endPosX;
    private bool touchEnabled;

    // Use this for initialization
    void Start() {
        Debug.Log(GetComponent<RectTransform>().rect.width);
        // The threshold is half the width, so a 400-wide rect needs more than 200 units of
        // rightward travel.
        offsetX = GetComponent<RectTransform>().rect.width / 2;
    }

    public void OnPointerDown(PointerEventData data) {
        Vector2 localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.GetComponent<RectTransform>(), data.position, data.pressEventCamera, out localPoint);
        Debug.Log("......." + localPoint);
        beginPosX = localPoint.x;
    }

    public void OnPointerUp(PointerEventData data) {
        Vector2 localPoint = new Vector2();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.GetComponent<RectTransform>(), data.position, data.pressEventCamera, out localPoint);
        Debug.Log("......." + localPoint);
        endPosX = localPoint.x;
        Debug.Log(endPosX - beginPosX);
        // On Android any release unlocks, whatever the swipe distance.
        if (Application.platform == RuntimePlatform.Android) {
            GameObject.Find("MainPanel").GetComponent<MainUI>().Pay();
            Close();
        }
        else if (endPosX - beginPosX > offsetX) {
            Debug.Log("解锁成功");
            GameObject.Find("MainPanel").GetComponent<MainUI>().Pay();
            Close();
        }
    }

    public void Close() {
        // Removes the grandparent object, and this component goes with it.
        Destroy(transform.parent.parent.gameObject);
    }
}
