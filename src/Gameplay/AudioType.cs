namespace Gameplay
{
    /// <summary>
    /// The one-shot effects that AudioManager.Play takes.
    /// </summary>
    public enum AudioType
    {
        TreePlant,
        BoardFall
    }
}
