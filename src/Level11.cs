/*
 * Runs a five-level shopping exercise by joining two panels. ShopPanel reports a total price
 * through OnShopComplete, which slides both panels and passes the price to PayPanel. PayPanel's
 * OnPayComplete then records progress and either resets both panels for the next curLv or returns
 * to the main level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level11 : Level
{
    public ShopPanel shopPanel;
    public PayPanel payPanel;
    public DOTweenAnimation upTweenAnimation;
    public DOTweenAnimation downTweenAnimation;


    public override void Start()
    {
        base.Start();
        shopPanel.OnShopComplete = OnShopComplete;
        payPanel.OnPayComplete = OnPayComplete;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void StartAnimComplete()
    {
        base.StartAnimComplete();
        shopPanel.Init();
        SoundManager.instance.PlaySceneSound("level11/帮贝乐虎选三件文具吧", null, true);
    }

    private void OnShopComplete(int price)
    {
        shopPanel.Move();
        payPanel.Move();
        payPanel.SetTotalPrice(price);
        SoundManager.instance.PlaySceneSound("level11/看看收银机上一共多少钱？快来帮贝乐虎付钱吧", null, true);
    }

    private void OnPayComplete()
    {
        // Progress is filled for the finished level before curLv advances. Once curLv passes 5 the
        // scene ends without replaying the tweens.
        SetFillAmount(curLv);
        curLv++;
        if(curLv > 5)
        {
            ReturnMainLevel();
            return;
        }

        upTweenAnimation.gameObject.SetActive(true);
        downTweenAnimation.gameObject.SetActive(true);
        upTweenAnimation.DORestart();
        downTweenAnimation.DORestart();
        shopPanel.ResStart(curLv);
        payPanel.Init(curLv);

        if (curLv > 3)
        {
            SoundManager.instance.PlaySceneSound("level11/贝乐虎一共有20元，你能帮他选三件文具，但总价格不超过20元吗", null, true);
        }
        else
        {
            SoundManager.instance.PlaySceneSound("level11/帮贝乐虎选三件文具吧", null, true);
        }
    }
}
