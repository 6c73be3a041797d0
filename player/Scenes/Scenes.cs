// Registers every scene and prefab the player builds.
public static class Scenes
{
    public static void Register()
    {
        MainLevelScene.Register();
    }
}
