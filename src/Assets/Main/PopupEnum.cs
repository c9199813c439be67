/*
 * The popups the game can open, from game over to connection prompts.
 */
namespace Assets.Main
{
    public enum PopupEnum
    {
        GameOver,
        GotNumber,
        Options,
        OptionsIngame,
        Tutorial,
        TutorialScore,
        InternetConnect,
        FacebookConnect
    }
}
