namespace ESPORT.BLL
{
    /// <summary>System codes the booking procedures take.</summary>
    public static class SysConf
    {
        /// <summary>
        /// Action (tipo) passed to spo_MAR_updateMarcacaoRecintos/Servicos: 1 annuls, 6 consumes
        /// (Dividas); revoking is one of the kinds 3 to 5 that end the booking.
        /// </summary>
        public enum MarkStatus
        {
            SEREVOGADA = 3
        }
    }
}
