/*
 * Links a renewal registration to the registration it renews, both by Guid, and records when the
 * renewal starts; unset fields stay Guid.Empty and DateTime.MinValue.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class RelacaoRenovacoes
    {
        private Guid _InscricaoRenovacao;
        private Guid _InscricaoAnterior;
        private DateTime _InicioRenovacao;
        
        public Guid InscricaoRenovacao
        {
            get { return _InscricaoRenovacao; }
            set { _InscricaoRenovacao = value; }
        }

        public Guid InscricaoAnterior
        {
            get { return _InscricaoAnterior; }
            set { _InscricaoAnterior = value; }
        }

        public DateTime InicioRenovacao
        {
            get { return _InicioRenovacao; }
            set { _InicioRenovacao = value; }
        }
    }
}
