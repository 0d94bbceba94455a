/*
 * Bundles the data for scheduling an enrollment: a fee id, a start date, an integer id, chosen
 * schedule ids and a fee record. The constructor turns each schedule id into a ProjectsToSchedule
 * entry. TaxId and MpId can only be set by the constructor, while the other values can be replaced
 * later.
 */
using System;
using System.Collections.Generic;
using ESPORT.DataModel;

namespace ESPORT.BLL
{
    public class EnrollmentDataWS
    {
        private Guid? _taxId;
        private DateTime? _insInicio;
        private int? _mpId;
        private List<Guid> _homIdLst;
        private spotaxas _taxa;
        private List<ProjectsToSchedule> _homLst;

        #region Properties
        public Guid? TaxId
        {
            get { return _taxId; }
        }
        public DateTime? InsInicio
        {
            get { return _insInicio; }
            set { _insInicio = value; }
        }
        public int? MpId
        {
            get { return _mpId; }
        }
        public List<Guid> HomIdLst
        {
            get
            {
                if (_homIdLst != null)
                    return _homIdLst;
                else
                    return new List<Guid>();
            }
            set { _homIdLst = value; }
        }
        public spotaxas Taxa
        {
            get { return _taxa; }
            set { _taxa = value; }
        }
        /// <summary>
        /// Like HomIdLst, an unset list reads as a new empty list that is never stored.
        /// </summary>
        public List<ProjectsToSchedule> HomLst
        {
            get
            {
                if (_homLst != null)
                    return _homLst;
                else
                    return new List<ProjectsToSchedule>();
            }
            set { _homLst = value; }
        }
        #endregion Properties

        public EnrollmentDataWS(Guid taxID, DateTime insInicio, int mpID, List<Guid> lstHomIDs, spotaxas taxa)
        {
            try
            {
                _taxId = taxID;
                _insInicio = insInicio;
                _mpId = mpID;
                // The caller's list is shared, not copied, so later changes to it show in HomIdLst
                // but not in HomLst, which is built only once below.
                _homIdLst = lstHomIDs;
                _taxa = taxa;
                if (lstHomIDs != null)
                {
                    foreach (Guid homId in lstHomIDs)
                    {
                        if (_homLst == null)
                            _homLst = new List<ProjectsToSchedule>();
                        // Each id fills both Id and HomId; duplicate ids give duplicate entries,
                        // and a null or empty input leaves _homLst null.
                        _homLst.Add(new ProjectsToSchedule() { Id = homId, HomId = homId });
                    }
                }
            }
            catch
            {
                // The exception is not rethrown, so a null TaxId is the only trace of a failure
                // inside the try.
                _taxId = null;
            }
        }
    }
}
