/*
 * Lets the player scratch away a texture shown on this UI element. While the mouse button is held,
 * Erase maps the pointer into texture pixels, undoes the element's z rotation, and clears a disc
 * of pixels to transparent. On release, Update counts the pixels left and fires OnErasureComplete
 * once few enough remain. Reset and OnDisable write back the original pixels copied in Start.
 * InitSize, called by Reset, must run before erasing, since Erase depends on the size ratios and
 * screen position it sets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SpineAnimationState = Spine.AnimationState;

public class Erasure : MonoBehaviour
{

    public delegate void ErasureComplete();
    public ErasureComplete OnErasureComplete;
    public Texture2D _texture2d;
    public int brushSize;
    Vector2 mousePoint;
    int texHigh;//文件高度
    int texWidth;//文件宽度  
    /// <summary>
    /// Copy of the texture's pixels taken in Start and used to restore it.
    /// </summary>
    Color[] colors;
    float texSizeX;//指image长度
    float texSizeY;//指image宽度
    float proportionX;//指文件与image宽词与高度比例
    float proportionY;
    Vector3 screenPosition;//图片在屏幕位置
    float degree;
    /// <summary>
    /// Set only once completion has fired. It blocks further erasing and checks until Reset.
    /// </summary>
    bool isComplete;
    int num;
    // Use this for initialization
    void Start()
    {
        InitColor();
    }
    public void InitColor()
    {
        colors = _texture2d.GetPixels();
    }
    public void InitSize()
    {
        RectTransform rt = this.GetComponent<RectTransform>();
        texHigh = _texture2d.height;
        texWidth = _texture2d.width;
        texSizeX = rt.sizeDelta.x;
        texSizeY = rt.sizeDelta.y;
        proportionX = proportionBetweenScreenAndTextureX();
        proportionY = proportionBetweenScreenAndTextureY();//计算像素之间的比例
        // Erase measures pointer offsets from this screen point, so if the element moves, InitSize
        // must run again.
        screenPosition = Camera.main.WorldToScreenPoint(transform.position);
        degree = transform.eulerAngles.z;
        Debug.Log(degree);
        Debug.Log(degree * Mathf.Deg2Rad);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && !isComplete)
        {

            Erase(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0) && !isComplete)
        {
            // Reads the live texture, not the saved copy. The local flag stays true only if at
            // most 5000 pixels are not fully transparent black.
            Color[] colors = _texture2d.GetPixels();
            bool isComplete = true;
            num = 0;
            for (int i = 0; i < colors.Length; i++)
            {
                if (colors[i] != new Color(0, 0, 0, 0))
                {
                    num++;
                    if (num > 5000)
                    {
                        isComplete = false;
                    }
                }
            }
            // Without a listener the round is never marked complete, and the count repeats on each
            // release.
            if (isComplete && OnErasureComplete != null)
            {
                OnErasureComplete();
                this.isComplete = isComplete;
            }

        }
    }
    //屏幕坐标转换为图片上的坐标   
    void Erase(Vector2 mousePosition)
    {
        mousePoint.x = mousePosition.x - screenPosition.x;
        mousePoint.y = mousePosition.y - screenPosition.y;

        // Turns the pointer's offset from the image centre into a position from its lower-left corner.
        int x = (int) (mousePoint.x + texSizeX / 2f);
        int y = (int) (mousePoint.y + texSizeY / 2f);
        float offsetX = x - texSizeX / 2;
        float offsetY = y - texSizeY / 2;
        float angle = Mathf.Atan2(offsetY, offsetX);
        float radius = Mathf.Sqrt(offsetX * offsetX + offsetY * offsetY);
        // Rotates the point by -degree around the image centre, undoing the image's z rotation.
        // For example, at degree 90 an offset of (10, 0) becomes (0, -10).
        float rotatedX = radius * (Mathf.Cos(angle) * Mathf.Cos(degree * Mathf.Deg2Rad * -1) - Mathf.Sin(angle) * Mathf.Sin(degree * Mathf.Deg2Rad * -1));
        float rotatedY = radius * (Mathf.Sin(angle) * Mathf.Cos(degree * Mathf.Deg2Rad * -1) + Mathf.Cos(angle) * Mathf.Sin(degree * Mathf.Deg2Rad * -1));
        rotatedX = rotatedX + texSizeX / 2;
        rotatedY = rotatedY + texSizeY / 2;

        // Clears every point strictly inside a circle of radius brushSize in image units, then
        // divides by the ratios to get texture pixels. For example, with an image 400 wide over a
        // texture 200 wide, proportionX is 2 and image x 100 lands on pixel 50.
        for (int j = -brushSize; j <= brushSize; j++)
        {

            for (int i = -brushSize; i <= brushSize; i++)
            {

                if (i * i + j * j < brushSize * brushSize)
                {
                    _texture2d.SetPixel((int)((i + rotatedX) / proportionX), (int)((j + rotatedY) / proportionY), new Color(0, 0, 0, 0));
                }
            }
        }
        _texture2d.Apply();//必须应用设置，对部分区域清理后才会生效
    }
    float proportionBetweenScreenAndTextureX()
    {
        return this.texSizeX / this.texWidth;
    }

    float proportionBetweenScreenAndTextureY()
    {
        return this.texSizeY / this.texHigh;
    }

    void OnGUI()
    {
    }
    public void Reset()
    {
        isComplete = false;
        InitSize();
        _texture2d.SetPixels(colors);
        _texture2d.Apply();
    }
    void OnEnable()
    {
        
    }
    void OnDisable()
    {
        // colors is null if Start never ran. Otherwise the saved pixels are written back, so the
        // next enable starts from the original image.
        if (colors != null)
        {
            _texture2d.SetPixels(colors);
            _texture2d.Apply();
        }
    }
    void OnDestroy()
    {
        if (colors != null)
        {

            Array.Clear(colors, 0, colors.Length);
        }
    }
   
    void OnDrag(Vector2 delta)
    {
    }
    void OnClick()
    {

    }
    void OnDragEnd()
    {

    }
}
