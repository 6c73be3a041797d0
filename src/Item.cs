/*
 * Base for items that float upward and report clicks through HandlerOnClickItem. Subclasses
 * override OnCreate and OnClickItem, and isClick marks an item already used.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public delegate void HandlerClickItem(ItemType itemType);
    public HandlerClickItem HandlerOnClickItem;
    public ItemType itemType;

    public enum ItemType
    {
        Balloon,
        Bomb,
        Time
    }
    protected bool isClick;
    float y;
    void Start()
    {
        // Start runs after the spawner has placed the object, so y is the spawn height.
        y = transform.localPosition.y;
        Button button = gameObject.GetComponent<Button>();
        button.onClick.AddListener(OnClickItem);
    }
    public float moveSpeed
    {
        get;
        set;
    }
    void Update()
    {
        if (transform.localPosition.y >= y + 2500)
        {
            ObjectPoolManager.Instance.Release(gameObject.name, this.gameObject);
            GameObject obj = ObjectPoolManager.Instance.Get(this.gameObject.name);
            obj.transform.SetParent(null);
            GameObject.DestroyObject(obj);
        }
        else
        {
            // Rises 200 units per second times moveSpeed, so a moveSpeed of 0 leaves the item
            // still.
            transform.Translate(Vector3.up * 200 * Time.deltaTime * moveSpeed);
        }
    }
    public virtual void OnClickItem()
    {
        if (isClick)
        {
            return;
        }
    }
    public virtual void OnCreate()
    {

    }
    public void Move()
    {

    }
}
