/*
 * A slot that accepts a TimeDrag only when the drag's num equals its own. A match marks the slot
 * filled, shows its image, hides the dragged object and the optional box, and reports true. A
 * mismatch reports false. isIn starts true, so drops are ignored until Show(false) opens the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class TimeDrop : MonoBehaviour, IDropHandler
{
    public delegate void PlaceComplete(bool success);
    public PlaceComplete OnPlaceComplete;
    public Image image;
    public Image box;
    public int num;
    public bool isIn = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Show(bool active)
    {
        // isIn and the image's visibility always change together: shown means filled.
        isIn = active;
        image.gameObject.SetActive(active);
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (isIn)
        {
            return;
        }
        TimeDrag  timeDrag = eventData.pointerDrag.GetComponent<TimeDrag>();
        if (timeDrag.num == num)
        {
            isIn = true;
            image.gameObject.SetActive(true);
            eventData.pointerDrag.SetActive(false);
            if (box!=null)
            {
                box.gameObject.SetActive(false);
            }
            if (OnPlaceComplete!=null)
            {
                OnPlaceComplete(true);
            }
        }
        else
        {
            if (OnPlaceComplete != null)
            {
                OnPlaceComplete(false);
            }
        }
    }
}
