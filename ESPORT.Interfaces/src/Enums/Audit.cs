namespace ESPORT.Interfaces.Enums
{
    /// <summary>
    /// Category of an audit log row; stored by name.
    /// </summary>
    public enum AuditCategory
    {
        INDIVIDUALS
    }

    /// <summary>
    /// Operation of an audit log row; stored by name.
    /// </summary>
    public enum AuditOperation
    {
        ANONYMIZE
    }
}
