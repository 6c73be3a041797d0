// Prefabs the parts of levels 3-9 load (their levels' scripts and scenes are not in the source):
// Doughnut1..Doughnut5, which Plate loads by number, each holding that many doughnut images.
using UnityEngine;

public static class PartsScene
{
    public static void Register()
    {
        for (int n = 1; n <= 5; n++)
        {
            int num = n;
            Engine.RegisterPrefab("Doughnut" + num, () => Doughnut(num));
        }
    }

    /// <summary>num Image children in a row; Plate gives each a distinct sprite of its five.</summary>
    static GameObject Doughnut(int num)
    {
        GameObject doughnut = Kit.Obj("Doughnut" + num, (Component)null, 0, 0, 120 * num, 120);
        for (int i = 0; i < num; i++) Kit.Img("Piece" + (i + 1), doughnut.transform, "doughnut", 120 * i - 60 * (num - 1), 0, 120, 120);
        return doughnut;
    }
}
