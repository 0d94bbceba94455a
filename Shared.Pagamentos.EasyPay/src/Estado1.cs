namespace Easypay
{
    /// <summary>
    /// Delivery state of a listed payment; Entregue (delivered, paid) is the 1 the other listings
    /// give a settled row.
    /// </summary>
    public enum Estado1
    {
        Entregue = 1
    }
}
