namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    /// <summary>
    /// The kind of a timeline entry, each added from its own screen.
    /// </summary>
    public enum eEvenementType
    {
        Note,
        Photo,
        Memo,
        Constante,
        Soin,
        Traitement,
        SuiviPlaies
    }
}
