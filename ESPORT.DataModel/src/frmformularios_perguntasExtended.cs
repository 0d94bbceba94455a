namespace ESPORT.DataModel
{    
    public partial class frmformularios_perguntasExtended
    {
    }
}
