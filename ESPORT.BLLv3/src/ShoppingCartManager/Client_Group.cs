namespace ESPORT.BLLv3
{
    /// <summary>
    /// Client groups (sposaft.saft_id) that the cart treats apart.
    /// </summary>
    public enum Client_Group
    {
        eVoucher = 1
    }
}
