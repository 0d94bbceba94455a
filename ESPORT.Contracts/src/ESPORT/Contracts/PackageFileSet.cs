namespace ESPORT.Contracts
{
    /// <summary>
    /// The file types of a ticket package's files
    /// </summary>
    public static class PackageFileSet
    {
        public const string TYPE_TERMS_CONDITIONS = "TERMS_CONDITIONS";
    }
}
