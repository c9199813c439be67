public static partial class Scenes
{
    public static void Hex()
    {
        System.Console.WriteLine("the hex scene is not set up yet");
    }
}
