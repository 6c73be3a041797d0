// Scene Level10 (memory pairs, run by Level10 on the object named Level10): the hidden Card
// template, the card parent at the canvas's top-left corner (InitCard lays cards out rightward and
// downward from it), the 52 faces card0..card51 and the end button.
using UnityEngine;
using UnityEngine.UI;

public static class Level10Scene
{
    public static void Register()
    {
        Engine.RegisterScene("Level10", Build);
    }

    static void Build()
    {
        GameObject canvas;
        // Five rounds, the bar a fifth each (Level10.Timer: SetFillAmount(curNum)).
        Level10 level = Kit.Level<Level10>("Level10", 5, out canvas);
        Kit.Img("Background", level, "level10_bg", 0, 0, 1920, 1080);
        level.parent = Kit.Obj("CardParent", level, -960, 540, 0, 0);
        level.list = Kit.Sprites("card", 0, 51);
        level.endBtn = Kit.Btn("EndBtn", level, 860, 480, 150, 100);
        level.card = Card(level);
    }

    /// <summary>A card as dealt: its face (Card.font, named Face) shown and its back flattened to x scale
    /// 0, as Card.BackFlop leaves it; FontFlop turns it down (face x 0, back x 1). The back lies over
    /// the face, and over both the elimination effect, hidden until its SpriteAnimation plays.</summary>
    static Card Card(Level10 level)
    {
        Card card = Kit.Obj("Card", level, 0, 0, 460, 540).AddComponent<Card>();
        card.font = Kit.Img("Face", card, null, 0, 0, 460, 540);
        card.back = Kit.Btn("Back", card, 0, 0, 460, 540, "card_back");
        card.back.transform.localScale = new Vector3(0, 1, 1);
        card.effect = Kit.Img("Effect", card, "effect0", 0, 0, 600, 600);
        card.effect.gameObject.AddComponent<SpriteAnimation>().sprites = Kit.Sprites("effect", 0, 7);
        card.effect.gameObject.SetActive(false);
        card.gameObject.SetActive(false);
        return card;
    }
}
