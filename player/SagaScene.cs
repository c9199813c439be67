public static partial class Scenes
{
    public static void Saga()
    {
        System.Console.WriteLine("the saga scene is not set up yet");
    }
}
