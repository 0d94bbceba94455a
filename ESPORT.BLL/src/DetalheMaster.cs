/*
 * Holds a document detail line together with its justification records, each wrapped in a
 * JustificacaoDetalhe, plus a display text. Both classes are serializable holders without logic,
 * and nothing here fills the list or checks that it matches the detail.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.BLL
{
    [Serializable()]
    public class JustificacaoDetalhe
    {
        private DataModel.spodocumentos_justificacao _justificacao;

        public DataModel.spodocumentos_justificacao Justificacao
        {
            get { return _justificacao; }
            set { _justificacao = value; }
        }
    }

    /// <summary>
    /// Objecto que permite agregar Detalhes com as suas respectivas Justificações
    /// </summary>
    [Serializable()]
    public class DetalheMaster
    {
        private DataModel.spodocumentos_detalhe _Detalhe;

        public DataModel.spodocumentos_detalhe Detalhe
        {
            get { return _Detalhe; }
            set { _Detalhe = value; }
        }

        /// <summary>
        /// Null until assigned; nothing here creates the list, so callers must set it before adding
        /// to it.
        /// </summary>
        private List<JustificacaoDetalhe> _LstJustificacoes;

        public List<JustificacaoDetalhe> LstJustificacoes
        {
            get { return _LstJustificacoes; }
            set { _LstJustificacoes = value; }
        }

        /// <summary>
        /// Descrição do Item: Nome do Individuo, Refas,...
        /// </summary>
        private String _Texto;

        public String Texto
        {
            get { return _Texto; }
            set { _Texto = value; }
        }
    }
}
