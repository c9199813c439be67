/*
 * The screens the game moves between: start, game choice and level.
 */
namespace Assets.Main
{
    public enum ScreenEnum
    {
        StartScreen,
        SelectGameScreen,
        Level
    }
}
