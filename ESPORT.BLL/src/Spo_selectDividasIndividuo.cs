/*
 * Wraps one individual debt row with display state for a hierarchical list, in the same way as the
 * entity version. It adds GetLongHashCode, which mixes four row fields and the bill amount into a
 * fingerprint for comparing rows. The row constructor deep-clones its source so edits stay local;
 * the empty constructor starts from a blank row.
 */
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class Spo_selectDividasIndividuo
    {
        private short _HierarchyLevel;

        private bool _BILL;

        private Nullable<Guid> _ParentID;

        private Nullable<Guid> _ListID;

        private string _DescriptionToPresent;

        private string _Remarks;

        private spo_selectDividasIndividuo_Result _Data;

        private decimal _BillValue;

        private bool _Parcial;

        private bool? _FaturacaoTerceiros;


        /// <summary>
        /// Returns an int, starting from the FNV offset basis and multiplying by the FNV prime
        /// before each XOR. The overflow relies on unchecked arithmetic, the C# default. Null
        /// fields add 0, and BillValue is a non-nullable decimal, so its hash is always mixed in.
        /// Only these five values count: rows that differ only in level, remarks or flags get the
        /// same result. A null Data throws.
        /// </summary>
        public int GetLongHashCode()
        {
            // unchecked is needed because 2166136261 is above int.MaxValue; the cast keeps its bit
            // pattern as a negative int.
            var hash = unchecked((int)2166136261);

            hash = (hash * 16777619) ^ ((this._Data.ins_id != null) ? this._Data.ins_id.GetHashCode() : 0);
            hash = (hash * 16777619) ^ ((this._Data.ins_indid != null) ? this._Data.ins_indid.GetHashCode() : 0);
            hash = (hash * 16777619) ^ ((this._Data.ins_japago != null) ? this._Data.ins_japago.GetHashCode() : 0);
            hash = (hash * 16777619) ^ ((this._Data.ins_dataultdeb != null) ? this._Data.ins_dataultdeb.GetHashCode() : 0);
            hash = (hash * 16777619) ^ ((this._BillValue != null) ? this._BillValue.GetHashCode() : 0);
            return hash;
        }


        public short HierarchyLevel { get { return _HierarchyLevel; } set { _HierarchyLevel = value; } }

        public bool BILL { get { return _BILL; } set { _BILL = value; } }

        public Nullable<Guid> ParentID { get { return _ParentID; } set { _ParentID = value; } }

        public Nullable<Guid> ListID { get { return _ListID; } set { _ListID = value; } }

        public string DescriptionToPresent { get { return _DescriptionToPresent; } set { _DescriptionToPresent = value; } }

        public string Remarks { get { return _Remarks; } set { _Remarks = value; } }

        public spo_selectDividasIndividuo_Result Data { get { return _Data; } set { _Data = value; } }

        public decimal BillValue { get { return _BillValue; } set { _BillValue = value; } }

        public bool Parcial { get { return _Parcial; } set { _Parcial = value; } }

        public bool? FaturacaoTerceiros { get { return _FaturacaoTerceiros; } set { _FaturacaoTerceiros = value; } }


        /// <summary>
        /// The reflection-based deep clone keeps changes to Data from reaching Origin.
        /// </summary>
        public Spo_selectDividasIndividuo(spo_selectDividasIndividuo_Result Origin)
        {
            this.Parcial = false;
            this.BILL = false;
            this.Data = ObjectUtilities.DeepCloneReflect(Origin);
        }

        public Spo_selectDividasIndividuo()
        {
            this.Parcial = false;
            this.BILL = false;
            this.Data = new spo_selectDividasIndividuo_Result();
        }




    }

}
