namespace RenmeNia.Util
{
    /// <summary> the editions a licence is granted for; None: no edition chosen yet </summary>
    public enum LicenseEdition
    {
        None,
        All,
        BusinessAnalyst,
        Community,
        EnterpriseArchitect,
        InformationArchitect,
        InnovatorCommunicator,
        InnovatorCommunicator_Free,
        Integration,
        NoneAndReadOnly,
        Professional,
        SoftwareArchitect,
        Standard
    }
}
