// Registers every scene and prefab the player builds: each XScene class in player/Scenes has a
// static Register().
using System;
using System.Reflection;

public static class Scenes
{
    public static void Register()
    {
        foreach (Type t in typeof(Scenes).Assembly.GetTypes())
            if (t.Name.EndsWith("Scene") && t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static) != null)
                t.GetMethod("Register").Invoke(null, null);
    }
}
