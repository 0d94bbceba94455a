namespace ESPORT.BLL
{
    /// <summary>
    /// A member's state (spoindividuos.ind_estado) as issuing a document moves it: the same numbers
    /// Dividas.EntityInvoiceIssue writes (waiting 0 or renewed 3 become unpaid 4; paid is 1).
    /// </summary>
    public enum EnrollState
    {
        EnrollWait = 0,
        EnrollPayd = 1,
        EnrollRenewed = 3,
        EnrollNoPayd = 4
    }
}
