public static partial class Scenes
{
    public static void Bumper()
    {
        System.Console.WriteLine("the bumper scene is not set up yet");
    }
}
