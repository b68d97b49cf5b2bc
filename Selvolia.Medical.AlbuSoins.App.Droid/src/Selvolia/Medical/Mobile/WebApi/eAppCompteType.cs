namespace Selvolia.Medical.Mobile.WebApi
{
    /// <summary>
    /// The kind of account a user signs up with (the sign-up's client type step).
    /// </summary>
    public enum eAppCompteType
    {
        Infirmier,
        Medecin,
        Aidant,
        Autre
    }
}
