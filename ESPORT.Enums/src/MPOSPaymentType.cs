/*
 * Payment kinds stored as short and numbered implicitly 0, 1 and 2; reordering the members changes
 * their stored values.
 */
namespace ESPORT.Enums
{
    public enum MPOSPaymentType : short
    {
        Card,
        MBWay,
        QRCode
    }
}
