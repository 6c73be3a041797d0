// Scene Level2 (run by Level2 on the object named Level2): a train (odd rounds) and a plane (even
// rounds), each a body parked off to the right with three carriages (a button and a number place
// each) and a panel of three number cards that come down from y 400 to y -400.
using UnityEngine;
using UnityEngine.UI;

public static class Level2Scene
{
    public static void Register()
    {
        Engine.RegisterScene("Level2", Build);
    }

    static void Build()
    {
        GameObject canvas;
        // The bar reads curLv / 10 (Level2.OnCompelete): ten rounds.
        Level2 level = Kit.Level<Level2>("Level2", 10, out canvas);
        Kit.Img("Background", level, "level2_bg", 0, 0, 1920, 1080);
        level.train = Vehicle<Train>("Train", level, "Locomotive", "train_carriage");
        level.plane = Vehicle<AirPlane>("Plane", level, "Airplane", "plane_carriage");
        Image balloons = Kit.Img("Balloons", level.plane.vehicleImg.transform, "balloons", 0, 250, 1200, 200);
        level.plane.balloonFloat = balloons.gameObject.AddComponent<BalloonFloat>();
        // The balloons float once the plane has settled (AirPlane.StartMove), not from the start.
        level.plane.balloonFloat.isPlay = false;
        level.plane.gameObject.SetActive(false);
    }

    static T Vehicle<T>(string name, Level2 level, string head, string carriage) where T : Vehicle
    {
        T v = Kit.Obj(name, level, 0, 0, 1920, 1080).AddComponent<T>();
        v.vehicleImg = Kit.Obj(name + "Body", v, 2300, 0, 1700, 300);
        v.skeletonGraphic = Kit.Skel(head, v.vehicleImg.transform, -650, 0);
        for (int i = 0; i < 3; i++)
        {
            Button car = Kit.Btn("Carriage" + (i + 1), v.vehicleImg.transform, -250 + 400 * i, 0, 350, 250, carriage);
            NumDrop drop = car.gameObject.AddComponent<NumDrop>();
            drop.image = Kit.Img("Num", car, null, 0, 0, 150, 150);
            drop.image.gameObject.SetActive(false);
            drop.selectBox = Kit.Img("SelectBox", car, "select_box", 0, 0, 380, 280).gameObject;
            drop.selectBox.SetActive(false);
            drop.skeletonGraphic = Kit.Skel("Sparkle", car, 0, 0, false);
            v.btnList.Add(car);
            v.numDropList.Add(drop);
        }
        v.numPanel = Kit.Obj("NumPanel", v, 0, 0, 1920, 1080);
        for (int i = 0; i < 3; i++)
            v.numDragList.Add(Kit.Img("Card" + (i + 1), v.numPanel.transform, "card", -300 + 300 * i, 400, 200, 200).gameObject.AddComponent<NumDrag>());
        v.numPanel.SetActive(false);
        v.numSpriteList = Kit.Sprites("num", 0, 10);
        return v;
    }
}
