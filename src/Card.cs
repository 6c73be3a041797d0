/*
 * Flippable card made of a back button and a front image, each flipped by scaling X to 0 or 1.
 * Clicking the back raises OnClickCard, then flips, then reports itself through OnSelectCard.
 * FontFlop turns the card face down again and can shake it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public delegate void ClickCard();
    public ClickCard OnClickCard;
    public delegate void SelectCard(Card card);
    public SelectCard OnSelectCard;
    /// <summary>
    /// Slot number of the card, set from outside.
    /// </summary>
    public int index
    {
        get;
        set;
    }
    public Button back;
    public Image font;
    public Image effect;
    /// <summary>
    /// Gate for BackFlop: while false, clicks on the back do nothing.
    /// </summary>
    public bool isFlop = true;
    void Start()
    {
        this.back.onClick.AddListener(BackFlop);
    }

    void Update()
    {

    }

    public void SetSprite(Sprite sprite)
    {
        this.font.sprite = sprite;
    }

    /// <summary>
    /// The flip takes 0.5 s in total: 0.25 s for the back to shrink, then 0.25 s for the front to
    /// grow. OnSelectCard fires only after both are done, so listeners see the card fully face up.
    /// </summary>
    public void BackFlop()
    {
        if (!isFlop)
            return;

        if (this.OnClickCard != null)
            OnClickCard();

        this.back.transform.DOScaleX(0, 0.25f).
      OnComplete(() =>
      {
          this.font.rectTransform.DOScaleX(1, 0.25f).OnComplete(() =>
        {
            if (this.OnSelectCard != null)
                this.OnSelectCard(this);
        });
      });
        SoundManager.instance.ResetTime();
    }

    public void Sacle()
    {
    }

    /// <summary>
    /// Reverse flip: the front shrinks first, then the back grows back to full width.
    /// </summary>
    public void FontFlop(bool shake)
    {
        this.font.transform.DOScaleX(0, 0.25f).
      OnComplete(() =>
      {
          this.back.transform.DOScaleX(1, 0.25f);
      });

        if (shake)
        {
            this.gameObject.transform.DOShakePosition(1f, new Vector3(10, 10, 10), 10, 90, false, true);
        }
    }

    void FontComplete()
    {
        this.back.transform.DOScaleX(1, 0.25f);
    }
}
