namespace Shared.Integration.FCP.Data
{
    /// <summary>
    /// FCP member as an entity; the same fields as the ERP client's entity.
    /// </summary>
    public class FCPEntity : Shared.Integration.Lorriria.Data.LorririaEntity
    {
    }
}
