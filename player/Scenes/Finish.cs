// Prefabs FinishPanel (the end-of-level panel Level.ReturnMainLevel opens) and Bubble (what it blows).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class FinishScene
{
    public static void Register()
    {
        Engine.RegisterPrefab("FinishPanel", FinishPanel);
        Engine.RegisterPrefab("Bubble", Bubble);
    }

    /// <summary>Bubbles rise from below the screen to above it; the board holding the buttons is
    /// hidden until the bubbles are done, then slides down from above and calls MoveComplete.</summary>
    static GameObject FinishPanel()
    {
        GameObject root = Kit.Obj("FinishPanel", (Component)null, 0, 0, 1920, 1080);
        FinishPanel panel = root.AddComponent<FinishPanel>();
        Kit.Img("Mask", panel, "finish_mask", 0, 0, 1920, 1080);
        panel.beginPos = new List<Vector3>();
        panel.endPos = new List<Vector3>();
        for (int x = -800; x <= 800; x += 400)
        {
            panel.beginPos.Add(new Vector3(x, -640));
            panel.endPos.Add(new Vector3(x, 640));
        }
        GameObject board = Kit.Obj("Board", root, 0, 1080, 1000, 600);
        Kit.Img("Background", board.transform, "finish_board", 0, 0, 1000, 600);
        panel.returnMain = Kit.Btn("ReturnMainBtn", board.transform, -250, -150, 200, 120);
        panel.enterNextLevel = Kit.Btn("NextLevelBtn", board.transform, 0, -150, 200, 120);
        panel.shareBtn = Kit.Btn("LevelShareBtn", board.transform, 250, -150, 200, 120);
        panel.tweenAnimation = Kit.Anim(board, Vector3.zero, 1, panel, "MoveComplete");
        board.SetActive(false);
        return root;
    }

    static GameObject Bubble()
    {
        Button bubble = Kit.Btn("Bubble", null, 0, 0, 150, 150, "bubble");
        Kit.Skel("SkeletonGraphic", bubble);
        return bubble.gameObject;
    }
}
