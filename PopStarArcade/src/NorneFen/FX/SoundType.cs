namespace NorneFen.FX
{
    /// <summary>
    /// Sound channels; each can be switched on and off on its own.
    /// </summary>
    public enum SoundType
    {
        BGM,
        FX,
        Ambience,
        UI,
    }
}
