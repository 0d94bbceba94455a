namespace ESPORT.BLLv3
{
    /// <summary>
    /// Values stored in spoprocessos by the processes that ESPORT.BLLv3 runs itself.
    /// </summary>
    public static class ESVariables
    {
        /// <summary>prc_proctipo</summary>
        public enum Process : short
        {
            CreateAccessControlOfflineFile = 1
        }
    }

    /// <summary>prc_result of a finished process; a running one has none.</summary>
    public enum ProcessoResultado : short
    {
        Sucesso = 1,
        Erros = 2
    }

    /// <summary>cc_estado of a cart line: 2 is a line awaiting payment.</summary>
    public enum ShoppingCartState
    {
        Estado2 = 2,
        EstadoPendente = 2
    }
}
