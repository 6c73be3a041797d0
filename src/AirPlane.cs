/*
 * Vehicle whose image slides in with a tilt and a settling shake, then stands and starts its
 * balloon bob. It later flies off to the left, parks at the right and reports through OnCompelete.
 * StartMove must run before EndMove, because EndMove stops the bob that StartMove began.
 */
using DG.Tweening;
using UnityEngine;

public class AirPlane : Vehicle
{
    public BalloonFloat balloonFloat;

    public override void Start()
    {
        base.Start();
    }

    void Update()
    {

    }

    public override void StartMove()
    {
        base.StartMove();
        // Both the slide to x -100 and the 15° tilt last 1 second, so they run side by side. The
        // tilt's completion drives the next phase.
        this.vehicleImg.transform.DOLocalMoveX(-100, 1);
        this.vehicleImg.transform.DOLocalRotate(new Vector3(0, 0, 15), 1).OnComplete(() =>
       {
           this.vehicleImg.transform.DOLocalMoveX(0, 0.1f);
           this.vehicleImg.transform.DOShakeRotation(0.5f, new Vector3(0,0,1),10, 90, true);
           this.vehicleImg.transform.DOLocalRotate(new Vector3(0, 0, 0), 1).OnComplete(() =>
          {
              // moveComplete is raised only after the settle and the level-out have both finished.
              skeletonGraphic.AnimationState.SetAnimation(1, "stand", true);
              balloonFloat.Play();
              moveComplete = true;
          });
       });
    }

    public override void EndMove()
    {
        base.EndMove();
        balloonFloat.Stop();
        // After the 2-second exit the image is parked at x 2300, so the next entry comes in from
        // the right.
        this.vehicleImg.transform.DOLocalMoveX(-2500, 2).OnComplete(() =>
        {
            this.vehicleImg.transform.localPosition = new Vector3(2300, 0, 0);
            if (this.OnCompelete != null)
                this.OnCompelete();
        });
        this.vehicleImg.transform.DOLocalRotate(new Vector3(0, 0, -8), 0.2f);
    }
}
