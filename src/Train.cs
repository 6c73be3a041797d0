/*
 * A Train vehicle that moves its image along x while Spine plays "move". StartMove slides the
 * image to x 0 over two seconds, then sets moveComplete and switches to "stand". EndMove drives it
 * to -2300 over three seconds, raises OnCompelete and then places the image at +2300.
 */
using UnityEngine;
using DG.Tweening;

public class Train : Vehicle
{
    public Train()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public override void StartMove()
    {
        base.StartMove();
        skeletonGraphic.AnimationState.SetAnimation(1, "move", true);
        vehicleImg.transform.DOLocalMoveX(0, 2).OnComplete(() =>
        {
            moveComplete = true;
            skeletonGraphic.AnimationState.SetAnimation(1, "stand", true);
        });

    }
    public override void EndMove()
    {
        base.EndMove();
        skeletonGraphic.AnimationState.SetAnimation(1, "move", true);
        vehicleImg.transform.DOLocalMoveX(-2300,3).OnComplete(() =>
        {

            if (OnCompelete != null)
            {
                OnCompelete();
            }
            // The reposition runs after OnCompelete, leaving the image off the opposite side so
            // the next StartMove slides in from +2300.
            vehicleImg.transform.localPosition = new Vector3(2300, 0, 0);
        });
     
    }

}
