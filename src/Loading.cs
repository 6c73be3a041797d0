using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's loading bar for the first bundle load. StartLoading fills the bar with the time
/// spent loading (it stops short of full, as the load's own progress is not known); Complete fills
/// it and hides the bar. The bar only moves while this object is active.
/// </summary>
public class Loading : MonoBehaviour
{
    /// <summary>The bar, a filled Image.</summary>
    public Image fill;
    /// <summary>Seconds the bar takes to reach maxFill while loading.</summary>
    public float duration = 3;
    public float maxFill = 0.9f;

    bool isLoading;
    float loadTime;

    void Update()
    {
        if (!isLoading)
        {
            return;
        }
        // Unscaled, so a paused game (timeScale 0) does not freeze the bar.
        loadTime += Time.unscaledDeltaTime;
        SetFill(Mathf.Min(loadTime / duration, 1) * maxFill);
    }

    public void StartLoading()
    {
        isLoading = true;
        loadTime = 0;
        SetFill(0);
    }

    public void Complete()
    {
        isLoading = false;
        SetFill(1);
        gameObject.SetActive(false);
    }

    void SetFill(float value)
    {
        fill.fillAmount = value;
    }
}
