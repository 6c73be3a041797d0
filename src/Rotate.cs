/*
 * Turns this object to face the pointer while it is dragged. Each drag event measures the angle
 * from the object's position to the pointer and writes it as the z rotation, keeping it in
 * curAngles. When the drag ends, that angle is passed to OnRotAngles subscribers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Rotate : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void RotAngles(float angles);

    public RotAngles OnRotAngles;
    public Camera cam;
    /// <summary>
    /// Keeps the last angle, 0 to 360, between drags.
    /// </summary>
    private float curAngles;//当前z轴旋转角度
    #region IBeginDragHandler 

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    #endregion
    #region IDragHandler 

    public void OnDrag(PointerEventData eventData)
    {
        float deltaRotX = eventData.delta.y * 360 / Screen.height;
        SetRotate(deltaRotX * 0.5f);

        Vector2 centerOfThis = eventData.position - new Vector2(transform.position.x, transform.position.y);//这里要减去的偏移向量(从屏幕中心指向物体中心)
        // Vector2.Angle gives only 0 to 180; a pointer straight below the object gives 90, which
        // the check below turns into 270.
        float angles = Vector2.Angle(Vector3.right, centerOfThis);//这里是求指定向量和x轴之间的夹角；后面的向量会根据鼠标的拖动而改变
        if (eventData.position.y < transform.position.y)//判断拖动完成之后的物体应是指向第几象限，需要额外判断
        {
            angles = 360 - angles;//根据象限差来算出最终转过的角度

        }

        transform.localEulerAngles = new Vector3(0, 0, angles);//设置物体的转向为偏移向量的角度
        curAngles = angles;
    }

    /// <summary>
    /// Measures the angle between two points as seen from this object, taking the reflex angle when
    /// _from is higher than _to.
    /// </summary>
    public float GetAngle(Vector3 _from, Vector3 _to)
    {
        //先根据当前转轮位置计算两个向量
        Vector2 fromDir = _from - transform.position;
        Vector2 toDir = _to - transform.position;
        float angle = Vector2.Angle(fromDir, toDir);//两个向量之间的夹角
        if (_from.y > _to.y)//判断拖动完成之后的物体应是指向第几象限，需要额外判断
        {
            angle = 360 - angle;//根据象限差来算出最终转过的角度

        }
        return angle;
    }

    #endregion

    #region IEndDragHandler 

    public void OnEndDrag(PointerEventData eventData)
    {
        // Subscribers get degrees from the last drag event.
        if (OnRotAngles != null)
            OnRotAngles(curAngles);
    }

    #endregion
    public void SetRotate(float posY)
    {
        float i = -0.1f;
        if (posY < 0)
        {
            i = 0.1f;
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {



    }
}
