/*
 * One selectable entry in a Limite's LstSubLimites: an id and a description under a parent key,
 * with a flag for whether it is chosen.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable()]
   public class LimiteSubSelectionItem
    {
        private String _Parent;

        public String Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        private Guid _ID;

        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private String _Descricao;

        public String Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        /// <summary>
        /// False by default; callers set it to mark the entry as selected.
        /// </summary>
        private Boolean _Selecionado;

        public Boolean Selecionado
        {
            get { return _Selecionado; }
            set { _Selecionado = value; }
        }

        public LimiteSubSelectionItem()
        { }
    }
}
