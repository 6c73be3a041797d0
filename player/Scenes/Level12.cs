// Scene Level12 (the wolf's clock, run by Level12 on the object named Level12): the clock face with
// twelve number places (Place1..Place12, number images Num1..Num12) and the two hand places, the
// select box with four number pieces (Piece1..Piece4), the two hand pieces, the turning hour hand
// (ClockHand) with the minute hand fixed at 12, the wolf and its four spots.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Level12Scene
{
    public static void Register()
    {
        Engine.RegisterScene("Level12", Build);
    }

    static void Build()
    {
        GameObject canvas;
        Level12 level = Kit.Level<Level12>("Level12", 5, out canvas);
        level.clockObj = Kit.Img("Clock", level, "clock_face", 0, -40, 700, 700).gameObject;
        Transform clock = level.clockObj.transform;
        level.numList = new List<TimeDrop>();
        level.timeNumList = new List<int>();
        for (int h = 1; h <= 12; h++)
        {
            // Hour h sits at 90 - 30h degrees, counter-clockwise from +x, as Rotate measures the pointer.
            int angle = (450 - 30 * h) % 360;
            float x = 280 * Mathf.Cos(angle * Mathf.Deg2Rad), y = 280 * Mathf.Sin(angle * Mathf.Deg2Rad);
            TimeDrop place = Kit.Obj("Place" + h, clock, Mathf.RoundToInt(x), Mathf.RoundToInt(y), 90, 90).AddComponent<TimeDrop>();
            place.num = h;
            place.image = Kit.Img("Num" + h, place, "num" + h, 0, 0, 90, 90);
            level.numList.Add(place);
            level.timeNumList.Add(angle);
        }
        level.hourDrop = HandPlace("Hour", clock, 13, 60, 0, 120, 30);
        level.minuteDrop = HandPlace("Minute", clock, 14, 0, 100, 30, 200);
        level.minuteImage = Kit.Img("MinuteImage", clock, "minute_hand", 0, 100, 30, 200).gameObject;
        Image hand = Kit.Img("ClockHand", clock, "hour_hand", 0, 0, 60, 60);
        hand.gameObject.AddComponent<Rotate>();
        level.rotClock = hand.gameObject;
        level.clockObj.SetActive(false);

        level.selectBox = Kit.Img("SelectBox", level, "select_box", 700, -40, 240, 900).gameObject;
        level.numDragList = new List<TimeDrag>();
        for (int i = 0; i < 4; i++)
            level.numDragList.Add(Kit.Img("Piece" + (i + 1), level.selectBox.transform, null, 0, 300 - 200 * i, 90, 90).gameObject.AddComponent<TimeDrag>());
        level.hourDropObj = HandPiece("HourHand", level, "hour_hand", 13, -650, 100, 120, 30);
        level.minuteDropObj = HandPiece("MinuteHand", level, "minute_hand", 14, -650, -100, 30, 200);
        // The pieces come with the clock (Begin shows them).
        level.selectBox.SetActive(false);
        level.hourDropObj.SetActive(false);
        level.minuteDropObj.SetActive(false);

        level.wolf = Kit.Skel("Wolf", level, -600, -250);
        level.targetList = new List<Vector3> { new Vector3(-600, -250), new Vector3(-550, 250), new Vector3(550, 250), new Vector3(600, -250) };
        level.skeletonGraphic = Kit.Skel("Cheer", level, 0, 0);
    }

    /// <summary>A hand's place on the clock: open (nothing calls Show on it), its hand image hidden
    /// until the matching piece is dropped, and its outline box.</summary>
    static TimeDrop HandPlace(string hand, Transform clock, int num, float x, float y, float w, float h)
    {
        TimeDrop place = Kit.Obj(hand + "Place", clock, x, y, w, h).AddComponent<TimeDrop>();
        place.num = num;
        place.isIn = false;
        place.box = Kit.Img(hand + "Box", place, hand.ToLower() + "_box", 0, 0, w, h);
        place.image = Kit.Img(hand + "HandImage", place, hand.ToLower() + "_hand", 0, 0, w, h);
        place.image.gameObject.SetActive(false);
        return place;
    }

    static GameObject HandPiece(string name, Component parent, string sprite, int num, float x, float y, float w, float h)
    {
        Image piece = Kit.Img(name, parent, sprite, x, y, w, h);
        piece.gameObject.AddComponent<TimeDrag>().num = num;
        return piece.gameObject;
    }
}
