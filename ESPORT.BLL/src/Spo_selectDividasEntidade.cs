/*
 * Wraps one entity debt row with display state for a hierarchical list: level, parent and list
 * ids, description, remarks, amount and flags. The row constructor deep-clones its source, so
 * changes to Data do not reach the row it came from. The empty constructor starts from a blank
 * row. Both constructors set Parcial and BILL to false. NOME gives the individual's name when one
 * is present and otherwise the entity name.
 */
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;

namespace ESPORT.BLL
{
    /// <summary>
    /// Binary serialization also needs the wrapped result type to be serializable, since Data is
    /// held in a field.
    /// </summary>
    [Serializable]
    public class Spo_selectDividasEntidade
    {

        private short _HierarchyLevel;

        private bool _BILL;

        private Nullable<Guid> _ParentID;

        private Nullable<Guid> _ListID;

        private string _DescriptionToPresent;

        private string _Remarks;

        private spo_selectDividasEntidade_Result _Data;

        private decimal _BillValue;

        private bool _Parcial;

        private bool? _FaturacaoTerceiros;

        private string _Nome;

        public short HierarchyLevel { get { return this._HierarchyLevel; } set { this._HierarchyLevel = value; } }

        public bool BILL { get { return this._BILL; } set { this._BILL = value; } }

        public Nullable<Guid> ParentID { get { return this._ParentID; } set { this._ParentID = value; } }

        public Nullable<Guid> ListID { get { return this._ListID; } set { this._ListID = value; } }

        public string DescriptionToPresent { get { return this._DescriptionToPresent; } set { this._DescriptionToPresent = value; } }

        public string Remarks { get { return this._Remarks; } set { this._Remarks = value; } }

        public spo_selectDividasEntidade_Result Data { get { return this._Data; } set { this._Data = value; } }

        public decimal BillValue { get { return this._BillValue; } set { this._BillValue = value; } }

        public bool Parcial { get { return this._Parcial; } set { this._Parcial = value; } }

        public bool? FaturacaoTerceiros { get { return this._FaturacaoTerceiros; } set { this._FaturacaoTerceiros = value; } }

        /// <summary>
        /// Example: an ind_nome of null, "" or spaces falls back to ent_nome. A null Data, possible
        /// only through the setter, throws here.
        /// </summary>
        public string NOME
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.Data.ind_nome)) return this.Data.ind_nome;
                return this.Data.ent_nome;
            }
        }

        /// <summary>
        /// The clone is made by reflection through ObjectUtilities; later edits to Origin do not
        /// affect this object.
        /// </summary>
        public Spo_selectDividasEntidade(spo_selectDividasEntidade_Result Origin)
        {
            this.Parcial = false;
            this.BILL = false;
            this.Data = ObjectUtilities.DeepCloneReflect(Origin);
        }

        public Spo_selectDividasEntidade()
        {
            this.Parcial = false;
            this.BILL = false;
            this.Data = new spo_selectDividasEntidade_Result();
        }
    }
}
