/*
 * The three public calls share the same steps. GetCart checks that the user exists and resolves
 * the user's cart, GetPackage loads an active package, and after saving, GetItems lists every
 * package-change line of the cart through ChangeLines. Create adds lines, Update retargets
 * existing lines to another package and Delete removes them. Each checks its input and throws a
 * WebFaultException before changing the cart.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using Internal = ESPORT.Resources.Internal;
using ResourceUtilities = ESPORT.Resources.Utilities;

namespace ESPORT.BLLv3.Packages
{
    /// <summary>
    /// Change of package of a member's enrolments. The change is kept in the user's open cart: one
    /// line of the new package for each active enrolment of the old package (cc_insid), so it is
    /// billed and applied with the cart. Every call returns the cart's package-change lines.
    /// </summary>
    public class PackageChange : BaseManager
    {
        public List<ShoppingCartActivityItem> PackageChange_Create(string id, PackageChangeInputParameters request, Guid FirstUser, ILogger Logger)
        {
            var mast = GetCart(id, request);
            var newPac = GetPackage(request.NewPackageId, request);
            // Both packages must exist and be active. The group check below also refuses an old
            // package whose group is empty, even when the new one has the same empty group.
            var oldPac = GetPackage(request.OldPackageId, request);

            // Only packages of the same transfer group can be exchanged.
            if (string.IsNullOrEmpty(oldPac.pac_grupodetransferencia) || oldPac.pac_grupodetransferencia != newPac.pac_grupodetransferencia)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.IDDoPacoteInvalido, request.Language), HttpStatusCode.ExpectationFailed);

            // The person is reached through the cart's user, and enrolments are limited to active
            // ones in the old package.
            var indId = mast.Users?.spoindividuos?.ind_id;
            var enrollments = db.spoinscricoes.Where(c => c.ins_indid == indId && c.ins_pacid == oldPac.pac_id && c.ins_status == true).ToList();

            if (!enrollments.Any())
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.AInscricaoIndicadaNaoExiste, request.Language), HttpStatusCode.NotFound);

            // An enrolment that already has a line for the new package is skipped, so repeating
            // the call adds nothing and returns the same list.
            foreach (var ins in enrollments.Where(i => !mast.portalcarrinhocompras.Any(c => c.cc_insid == i.ins_id && c.cc_pacid == newPac.pac_id)))
            {
                // The new line runs from today to the enrolment's own end date, with quantity 1,
                // at the centre of the enrolment's project. cc_valor is left unset here, and
                // GetItems reports an unset value as 0.
                mast.portalcarrinhocompras.Add(new portalcarrinhocompras
                {
                    cc_pacid = newPac.pac_id,
                    cc_insid = ins.ins_id,
                    cc_cenid = ins.spocenproj?.cpr_cenid,
                    cc_qt = 1,
                    cc_dtinicio = DateTime.Today,
                    cc_dttermino = ins.ins_termino,
                    cc_dtinsert = DateTime.Now,
                    cc_dtmodified = DateTime.Now
                });
            }

            db.SaveChanges();

            return GetItems(mast);
        }

        public List<ShoppingCartActivityItem> PackageChange_Update(string id, PackageChangeInputParameters request, Guid FirstUser, ILogger Logger)
        {
            var mast = GetCart(id, request);
            var newPac = GetPackage(request.NewPackageId, request);
            // OldPackageId is matched against the package the line currently moves to, not against
            // the enrolment's own package; only package-change lines are searched.
            var lines = ChangeLines(mast).Where(c => c.cc_pacid == request.OldPackageId).ToList();

            if (!lines.Any())
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OItemNaoExisteNoCarrinhoDeCompras, request.Language), HttpStatusCode.NotFound);

            // The old package of each line is the package of its enrolment, so the new one must
            // share that package's transfer group.
            if (lines.Any(c => c.spoinscricoes.portalpacotes?.pac_grupodetransferencia != newPac.pac_grupodetransferencia))
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.IDDoPacoteInvalido, request.Language), HttpStatusCode.ExpectationFailed);

            // If the new package is the enrolment's own package, the line stops counting as a
            // change line and no longer appears in the returned list, though it stays in the cart.
            foreach (var line in lines)
            {
                line.cc_pacid = newPac.pac_id;
                line.cc_dtmodified = DateTime.Now;
            }

            db.SaveChanges();

            return GetItems(mast);
        }

        public List<ShoppingCartActivityItem> PackageChange_Delete(string id, PackageChangeInputParameters request, Guid FirstUser, ILogger Logger)
        {
            var mast = GetCart(id, request);
            // Lines moving to NewPackageId are removed. OldPackageId 0 removes them whatever the
            // enrolment's package; any other value removes them only for enrolments currently in
            // that package.
            var lines = ChangeLines(mast).Where(c => c.cc_pacid == request.NewPackageId && (request.OldPackageId == 0 || c.spoinscricoes.ins_pacid == request.OldPackageId)).ToList();

            if (!lines.Any())
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OItemNaoExisteNoCarrinhoDeCompras, request.Language), HttpStatusCode.NotFound);

            db.portalcarrinhocompras.RemoveRange(lines);
            db.SaveChanges();

            return GetItems(mast);
        }

        private portalcarrinhocompras_master GetCart(string id, PackageChangeInputParameters request)
        {
            // A blank id, or one that matches no user, is refused with NotFound before the cart is
            // fetched.
            if (string.IsNullOrWhiteSpace(id) || !db.Users.Any(c => c.Id == id))
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, request.Language), HttpStatusCode.NotFound);

            return ShoppingCartManager.ShoppingCartManager.GetMaster(db, id, ShoppingCartTypes.ByUserID, true);
        }

        private portalpacotes GetPackage(int pacId, PackageChangeInputParameters request)
        {
            // Inactive packages are treated as missing.
            var pac = db.portalpacotes.FirstOrDefault(c => c.pac_id == pacId && c.pac_status);

            if (pac == null)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.IDDoPacoteInvalido, request.Language), HttpStatusCode.NotFound);

            return pac;
        }

        /// <summary>
        /// Cart lines that move an existing enrolment to another package.
        /// </summary>
        private static IEnumerable<portalcarrinhocompras> ChangeLines(portalcarrinhocompras_master mast)
        {
            // Example: an enrolment in package 5 with a line for package 8 gives a change line. A
            // line for package 5 on that enrolment, or a line without an enrolment, is not one.
            return mast.portalcarrinhocompras.Where(c => c.cc_pacid != null && c.spoinscricoes != null && c.spoinscricoes.ins_pacid != null && c.spoinscricoes.ins_pacid != c.cc_pacid);
        }

        private static List<ShoppingCartActivityItem> GetItems(portalcarrinhocompras_master mast)
        {
            // cc_pacid.Value cannot fail here, since ChangeLines keeps only lines with a package.
            // ItemId repeats the enrolment id, and an enrolment without a person gives Guid.Empty.
            return ChangeLines(mast).Select(c => new ShoppingCartActivityItem
            {
                PackageId = c.cc_pacid.Value,
                PackageExclusionGroup = c.portalpacotes?.pac_grupo,
                Title = c.portalpacotes?.pac_titulo,
                Subtitle = c.portalpacotes?.pac_subtitulo,
                Text = c.portalpacotes?.pac_texto,
                Footer = c.portalpacotes?.pac_rodape,
                Popup = c.portalpacotes?.pac_popup,
                Mobile = c.portalpacotes?.pac_mobile,
                StartDate = c.cc_dtinicio,
                FinishDate = c.cc_dttermino,
                Quantity = c.cc_qt,
                Value = c.cc_valor ?? 0,
                EnrollmentId = c.cc_insid.Value,
                EnrollmentPersonId = c.spoinscricoes.ins_indid ?? Guid.Empty,
                ItemId = c.cc_insid,
                IsActivity = true
            }).ToList();
        }
    }
}
