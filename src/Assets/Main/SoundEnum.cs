/*
 * Sound effect names, passed to SoundModel.PlaySound as LevelEngine does.
 */
namespace Assets.Main
{
    public enum SoundEnum
    {
        ButtonClick,
        TileSelect,
        TilePop,
        TileConstruct,
        GameOver,
        NumberComplete
    }
}
