/*
 * Serializable row model for a project in a scheduling view, carrying tree keys, display flags,
 * temporary professional and schedule text, tax data and weekly counts. Son and Father are string
 * keys built from the centre id, a '#', and a Guid, so within one centre id a row's Father matches
 * the Son of the row whose Id equals its Pai. The constructors form a ladder of overloads, the
 * longer ones adding dates, tax values, HomId, weekly counts and wait-list data. Any property an
 * overload does not touch keeps its default.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class ProjectsToSchedule
    {
        /// <summary>
        /// AppearOnLeft and AppearOnRight use explicit backing fields but behave like plain
        /// auto-properties; the separate Control flags below are never set by any constructor.
        /// </summary>
        private bool _AppearOnRight;
        public bool AppearOnRight
        {
            get { return _AppearOnRight; }
            set { _AppearOnRight = value; }
        }
        private bool _AppearOnLeft;
        public bool AppearOnLeft
        {
            get { return _AppearOnLeft; }
            set { _AppearOnLeft = value; }
        }
        #region MembersStandard
        /// <summary>
        /// Nullable: the root constructors generate a fresh Guid here, while the others copy
        /// projId, which may be null.
        /// </summary>
        public System.Guid? Id { get; set; }
        public string Desc { get; set; }
        public System.Guid? Pai { get; set; }
        public string Son { get; set; }
        public string Father { get; set; }
        public string CenId { get; set; }
        public System.Guid? CenProjId { get; set; }
        public System.Nullable<int> ProjHier { get; set; }
        public System.Nullable<System.DateTime> StartDate { get; set; }
        public System.Nullable<System.DateTime> EndDate { get; set; }
        /// <summary>
        /// Generated fresh by every constructor that takes the left/right placement flags; the
        /// parameterless, two-string and dated eight-argument constructors leave it at its default,
        /// so it cannot tell those rows apart.
        /// </summary>
        public System.Guid InternalId { get; set; }
        public string TMP_PROFISSIONAL { get; set; }
        public string TMP_TIPOHOR { get; set; }
        public string TMP_HOMVAGAS { get; set; }
        public bool PaintRowRed { get; set; }
        public bool PaintRowOver { get; set; }
        public bool ShowCheck { get; set; }
        public bool IsChecked { get; set; }
        /// <summary>
        /// Only ever set from a non-null insert argument; a null argument leaves it false.
        /// </summary>
        public bool Insert { get; set; }
        public string TaxUnidut { get; set; }
        public int? TaxNDias { get; set; }
        public System.Guid? TaxId { get; set; }
        public System.Nullable<short> NxpSemana { get; set; }
        public System.Nullable<System.Guid> HomId { get; set; }
        public System.Nullable<short> TMP_NXPSEMANA { get; set; }
        public System.Nullable<short> TMP_NXPSEMANAHOR { get; set; }
        public bool IsCheckedControl { get; set; }
        public bool AppearOnRightControl { get; set; }
        public bool AppearOnLeftControl { get; set; }
        public bool WaitList { get; set; }
        public bool FromWaitList { get; set; }
        public System.Nullable<Guid> EspID { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves every property at its default, including null Son and Father keys, so such a row
        /// carries no tree link until the caller sets them.
        /// </summary>
        public ProjectsToSchedule()
        {
        }
        /// <summary>
        /// Root row: Id is a new Guid, Pai and Father are null and only Son is built, so this row
        /// has a key but no parent; InternalId, dates and both placement flags keep their defaults.
        /// </summary>
        public ProjectsToSchedule(string cenId, string desc)
        {
            Id = Guid.NewGuid();
            Desc = desc;
            Pai = null;
            Father = null;
            // Example: cenId "C1" and a new Id g give Son "C1#g"; child rows built with pai g and
            // cenid "C1" get Father "C1#g" and attach here.
            Son = cenId + "#" + Id.ToString();
            CenId = cenId;
            CenProjId = null;
            FromWaitList = false;
        }
        /// <summary>
        /// Dated child row: copies the hierarchy values and the two dates but sets neither
        /// InternalId nor any display flag.
        /// </summary>
        public ProjectsToSchedule(System.Nullable<System.Guid> projId, string desc, System.Nullable<System.Guid> pai, System.Nullable<Guid> cenProjId,
            DateTime? cprStartDate, DateTime? cprEndDate,
           System.String cenid, System.Nullable<int> projHier)
        {
            Id = projId;
            Desc = desc;
            Pai = pai;
            Son = cenid + "#" + Id.ToString();
            // Nullable<Guid>.ToString() yields an empty string when there is no value, so a null
            // pai gives Father "C1#" for cenid "C1", which only matches a row whose Id was also
            // null; a null projId likewise gives Son "C1#".
            Father = cenid + "#" + pai.ToString();
            CenId = cenid;
            CenProjId = cenProjId;
            StartDate = cprStartDate;
            EndDate = cprEndDate;
            ProjHier = projHier;
        }

        /// <summary>
        /// Root row with placement flags: InternalId and Id are two independent new Guids, and Son
        /// is built from Id, not InternalId.
        /// </summary>
        public ProjectsToSchedule(string cenId, string desc, bool appearOnLeft, bool appearOnRight)
        {
            InternalId = Guid.NewGuid();
            Id = Guid.NewGuid();
            Desc = desc;
            Pai = null;
            Son = cenId + "#" + Id.ToString();
            Father = null;
            CenId = cenId;
            CenProjId = null;
            AppearOnLeft = appearOnLeft;
            AppearOnRight = appearOnRight;
            FromWaitList = false;
        }

        /// <summary>
        /// Child row with check and placement flags: the three TMP text fields start as empty
        /// strings rather than null, and both paint flags are forced false.
        /// </summary>
        public ProjectsToSchedule(System.Nullable<System.Guid> projId, string desc, System.Nullable<System.Guid> pai, System.Nullable<Guid> cenProjId,
            System.String cenid, System.Nullable<int> projHier, bool showCheck, bool appearOnLeft, bool appearOnRight, System.Nullable<bool> insert)
        {
            InternalId = Guid.NewGuid();
            Id = projId;
            Desc = desc;
            Pai = pai;
            Son = cenid + "#" + Id.ToString();
            Father = cenid + "#" + pai.ToString();
            CenId = cenid;
            CenProjId = cenProjId;
            ProjHier = projHier;
            TMP_PROFISSIONAL = "";
            TMP_TIPOHOR = "";
            TMP_HOMVAGAS = "";
            PaintRowRed = false;
            PaintRowOver = false;
            ShowCheck = showCheck;
            AppearOnLeft = appearOnLeft;
            AppearOnRight = appearOnRight;
            // The nested test amounts to Insert = insert.Value when a value is present; without
            // one, Insert keeps its default false.
            if (insert.HasValue)
            {
                if (insert.Value)
                    Insert = true;
                else
                    Insert = false;
            }
            FromWaitList = false;
        }

        /// <summary>
        /// Adds professional text, paint flags and tax data; the paintYellowRow argument is stored
        /// in PaintRowOver. HomId and the TMP weekly counts stay null, and no dates are set.
        /// </summary>
        public ProjectsToSchedule(System.Nullable<System.Guid> projId, string desc, System.Nullable<System.Guid> pai, System.Nullable<Guid> cenProjId,
           System.String cenid, System.Nullable<int> projHier, string professionalName, string tipor, string vagas,
            bool paintRedRow, bool paintYellowRow, bool showCheck, bool appearOnLeft, bool appearOnRight, short? nxpsemana, string taxunidut, int? taxndias
            , Guid? taxId, bool? insert)
        {
            InternalId = Guid.NewGuid();
            Id = projId;
            Desc = desc;
            Pai = pai;
            Son = cenid + "#" + Id.ToString();
            Father = cenid + "#" + pai.ToString();
            CenId = cenid;
            CenProjId = cenProjId;
            ProjHier = projHier;
            TMP_PROFISSIONAL = professionalName;
            TMP_TIPOHOR = tipor;
            TMP_HOMVAGAS = vagas;
            PaintRowRed = paintRedRow;
            PaintRowOver = paintYellowRow;
            ShowCheck = showCheck;
            AppearOnLeft = appearOnLeft;
            AppearOnRight = appearOnRight;
            TaxUnidut = taxunidut;
            NxpSemana = nxpsemana;
            // TaxNDias and TaxId are assigned only when the argument has a value; since both
            // default to null, the result matches a plain assignment.
            if (taxndias.HasValue)
                TaxNDias = taxndias;
            if (taxId.HasValue)
                TaxId = taxId;
            if (insert.HasValue)
            {
                if (insert.Value)
                    Insert = true;
                else
                    Insert = false;
            }
            FromWaitList = false;
        }

        /// <summary>
        /// Same as the overload above plus HomId and the two TMP weekly counts, which are copied
        /// even when null.
        /// </summary>
        public ProjectsToSchedule(System.Nullable<System.Guid> projId, string desc, System.Nullable<System.Guid> pai, System.Nullable<Guid> cenProjId,
          System.String cenid, System.Nullable<int> projHier, string professionalName, string tipor, string vagas,
           bool paintRedRow, bool paintOverRow, bool showCheck, bool appearOnLeft, bool appearOnRight, short? nxpsemana, string taxunidut, int? taxndias
           , Guid? taxId, bool? insert, Guid? homID, short? tMP_NXPSEMANA, Nullable<short> tMP_NXPSEMANAHOR)
        {
            InternalId = Guid.NewGuid();
            Id = projId;
            Desc = desc;
            Pai = pai;
            Son = cenid + "#" + Id.ToString();
            Father = cenid + "#" + pai.ToString();
            CenId = cenid;
            CenProjId = cenProjId;
            ProjHier = projHier;
            TMP_PROFISSIONAL = professionalName;
            TMP_TIPOHOR = tipor;
            TMP_HOMVAGAS = vagas;
            PaintRowRed = paintRedRow;
            PaintRowOver = paintOverRow;
            ShowCheck = showCheck;
            AppearOnLeft = appearOnLeft;
            AppearOnRight = appearOnRight;
            TaxUnidut = taxunidut;
            NxpSemana = nxpsemana;
            HomId = homID;
            if (taxndias.HasValue)
                TaxNDias = taxndias;
            if (taxId.HasValue)
                TaxId = taxId;
            if (insert.HasValue)
            {
                if (insert.Value)
                    Insert = true;
                else
                    Insert = false;
            }
            this.TMP_NXPSEMANA = tMP_NXPSEMANA;
            this.TMP_NXPSEMANAHOR = tMP_NXPSEMANAHOR;
            FromWaitList = false;
        }

        /// <summary>
        /// Adds StartDate and EndDate to the previous overload's fields, plus the WaitList flag.
        /// </summary>
        public ProjectsToSchedule(System.Nullable<System.Guid> projId, string desc, System.Nullable<System.Guid> pai, System.Nullable<Guid> cenProjId,
         System.String cenid, System.Nullable<int> projHier, Nullable<DateTime> _StartDate, Nullable<DateTime> _EndDate, string professionalName, string tipor, string vagas,
          bool paintRedRow, bool paintOverRow, bool showCheck, bool appearOnLeft, bool appearOnRight, short? nxpsemana, string taxunidut, int? taxndias
          , Guid? taxId, bool? insert, Guid? homID, short? tMP_NXPSEMANA, Nullable<short> tMP_NXPSEMANAHOR, bool? _waitList)
        {
            InternalId = Guid.NewGuid();
            Id = projId;
            Desc = desc;
            Pai = pai;
            Son = cenid + "#" + Id.ToString();
            Father = cenid + "#" + pai.ToString();
            CenId = cenid;
            CenProjId = cenProjId;
            StartDate = _StartDate;
            EndDate = _EndDate;
            ProjHier = projHier;
            TMP_PROFISSIONAL = professionalName;
            TMP_TIPOHOR = tipor;
            TMP_HOMVAGAS = vagas;
            PaintRowRed = paintRedRow;
            PaintRowOver = paintOverRow;
            ShowCheck = showCheck;
            AppearOnLeft = appearOnLeft;
            AppearOnRight = appearOnRight;
            TaxUnidut = taxunidut;
            NxpSemana = nxpsemana;
            HomId = homID;
            if (taxndias.HasValue)
                TaxNDias = taxndias;
            if (taxId.HasValue)
                TaxId = taxId;
            if (insert.HasValue)
            {
                if (insert.Value)
                    Insert = true;
                else
                    Insert = false;
            }
            this.TMP_NXPSEMANA = tMP_NXPSEMANA;
            this.TMP_NXPSEMANAHOR = tMP_NXPSEMANAHOR;
            // A null _waitList is stored as false.
            this.WaitList = _waitList.GetValueOrDefault(false);
            FromWaitList = false;
        }

        /// <summary>
        /// Fullest overload: the only one that copies FromWaitList and EspID from arguments; every
        /// other constructor either sets FromWaitList false or leaves it at its default false.
        /// </summary>
        public ProjectsToSchedule(System.Nullable<System.Guid> projId, string desc, System.Nullable<System.Guid> pai, System.Nullable<Guid> cenProjId,
        System.String cenid, System.Nullable<int> projHier, Nullable<DateTime> _StartDate, Nullable<DateTime> _EndDate, string professionalName, string tipor, string vagas,
         bool paintRedRow, bool paintOverRow, bool showCheck, bool appearOnLeft, bool appearOnRight, short? nxpsemana, string taxunidut, int? taxndias
         , Guid? taxId, bool? insert, Guid? homID, short? tMP_NXPSEMANA, Nullable<short> tMP_NXPSEMANAHOR, bool? _waitList, bool? _fromWaitList, Guid? _espID)
        {
            InternalId = Guid.NewGuid();
            Id = projId;
            Desc = desc;
            Pai = pai;
            Son = cenid + "#" + Id.ToString();
            Father = cenid + "#" + pai.ToString();
            CenId = cenid;
            CenProjId = cenProjId;
            StartDate = _StartDate;
            EndDate = _EndDate;
            ProjHier = projHier;
            TMP_PROFISSIONAL = professionalName;
            TMP_TIPOHOR = tipor;
            TMP_HOMVAGAS = vagas;
            PaintRowRed = paintRedRow;
            PaintRowOver = paintOverRow;
            ShowCheck = showCheck;
            AppearOnLeft = appearOnLeft;
            AppearOnRight = appearOnRight;
            TaxUnidut = taxunidut;
            NxpSemana = nxpsemana;
            HomId = homID;
            if (taxndias.HasValue)
                TaxNDias = taxndias;
            if (taxId.HasValue)
                TaxId = taxId;
            if (insert.HasValue)
            {
                if (insert.Value)
                    Insert = true;
                else
                    Insert = false;
            }
            this.TMP_NXPSEMANA = tMP_NXPSEMANA;
            this.TMP_NXPSEMANAHOR = tMP_NXPSEMANAHOR;
            this.WaitList = _waitList.GetValueOrDefault(false);
            // A null _fromWaitList is stored as false, matching what the other constructors set.
            FromWaitList = _fromWaitList.GetValueOrDefault(false);
            this.EspID = _espID;
        }

        #endregion
    }
}
