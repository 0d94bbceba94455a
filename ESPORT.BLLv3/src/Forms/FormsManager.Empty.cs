namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
    }
}
