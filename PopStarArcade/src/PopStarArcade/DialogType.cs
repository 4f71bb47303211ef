namespace PopStarArcade
{
    /// <summary>
    /// The dialogs UIManager.OpenDialog can open; each has a prefab field on UIManager.
    /// </summary>
    public enum DialogType
    {
        Common,
        NewMail,
        ExitGame,
        PurchaseCoin,
    }
}
