namespace ESPORT.Enums
{
    /// <summary>
    /// Values run 0 to 7 with no gaps; members have no display labels.
    /// </summary>
    public enum Tax_UnidUt
    {
        HLTT = 0,
        HLTL = 1,
        HAFE = 2,
        HAT  = 3,
        MR   = 4,
        MS   = 5,
        SE   = 6,
        QU   = 7,
    }

    /// <summary>
    /// Outras, the catch-all, is last, so new groups go before it only if renumbering is
    /// acceptable.
    /// </summary>
    public enum Tax_UnidUtGrouped
    {
        Aulas           = 0,
        LivreTransito   = 1,
        UtilizacaoLivre = 2,
        SenhasSessoes   = 3,
        PersonalTrainer = 4,
        MarcacaoRecintos= 5,
        MarcacaoServicos = 6,
        Quotas          = 7,
        Outras          = 8,
    }
}
