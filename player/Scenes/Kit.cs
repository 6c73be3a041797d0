// Scene-building helpers for the player's scenes and prefabs: each makes the plainest object the
// scripts need (a rect at a place, with an Image, Text, Button, bar or skeleton), placeholder
// sprites and clips named after what they show, and opening animations wired as a scene would.
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Kit
{
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public static Sprite Sprite(string name)
    {
        Sprite s;
        if (!sprites.TryGetValue(name, out s)) sprites[name] = s = new Sprite(name);
        return s;
    }

    public static List<Sprite> Sprites(string prefix, int from, int to)
    {
        var list = new List<Sprite>();
        for (int i = from; i <= to; i++) list.Add(Sprite(prefix + i));
        return list;
    }

    public static AudioClip Clip(string name) { return Resources.Load<AudioClip>(name); }

    public static GameObject Obj(string name, Component parent = null, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        return Obj(name, parent == null ? null : parent.transform, x, y, w, h);
    }

    public static Image Img(string name, Component parent, string sprite = null, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var img = Obj(name, parent, x, y, w, h).AddComponent<Image>();
        if (sprite != null) img.sprite = Sprite(sprite);
        return img;
    }

    public static Button Btn(string name, Component parent, float x = 0, float y = 0, float w = 100, float h = 100, string sprite = null)
    {
        Image img = Img(name, parent, sprite ?? name, x, y, w, h);
        return img.gameObject.AddComponent<Button>();
    }

    public static Text Txt(string name, Component parent, string text = "", float x = 0, float y = 0)
    {
        var t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static SkeletonGraphic Skel(string name, Component parent, float x = 0, float y = 0, bool active = true)
    {
        var s = Obj(name, parent, x, y).AddComponent<SkeletonGraphic>();
        s.gameObject.SetActive(active);
        return s;
    }

    /// <summary>A local move played on Start, whose onComplete calls method on target (with arg) as the editor wires it.</summary>
    public static DOTweenAnimation Anim(GameObject go, Vector3 end, float duration, Object target = null, string method = null, object arg = null)
    {
        var anim = go.AddComponent<DOTweenAnimation>();
        anim.animationType = DOTweenAnimationType.LocalMove;
        anim.endValueV3 = end;
        anim.duration = duration;
        if (target != null) anim.onComplete.AddPersistentListener(target, method, arg);
        return anim;
    }

    /// <summary>The parts every Level has: canvas, return button, progress bar and fill, clips; and the
    /// opening curtains ("Up" and "Down") sliding away, the first calling StartAnimComplete.</summary>
    public static T Level<T>(string scene, int totalLv, out GameObject canvas) where T : global::Level
    {
        canvas = Obj("Canvas", (Component)null, 0, 0, 1920, 1080);
        T level = Obj(scene, canvas, 0, 0, 1920, 1080).AddComponent<T>();
        level.curLv = 1;
        level.totalLv = totalLv;
        level.returnBtn = Btn("ReturnBtn", canvas.transform, -880, 480);
        level.scrollbar = Obj("Progress", canvas, 0, 480, 600, 40).AddComponent<Scrollbar>();
        level.image = Img("Fill", level.scrollbar, "progress_fill", 0, 0, 600, 40);
        level.image.fillAmount = 0;
        level.startAudioClip = Clip(scene.ToLower() + "/start");
        level.bgAudioClip = Clip("bgm_" + scene.ToLower());
        GameObject up = Obj("Up", canvas, 0, 270, 1920, 540), down = Obj("Down", canvas, 0, -270, 1920, 540);
        Img("Curtain", up.transform, "curtain_up", 0, 0, 1920, 540);
        Img("Curtain", down.transform, "curtain_down", 0, 0, 1920, 540);
        Anim(up, new Vector3(0, 810), 1, level, "StartAnimComplete");
        Anim(down, new Vector3(0, -810), 1);
        return level;
    }
}
