/*
 * Records, reads, updates, cancels and lists access-control movements in spomovime through the
 * inherited db context, mapping every result through ToContract. Recording a movement can also
 * update the member's anti-passback row in spopassback, and a single SaveChanges commits both.
 * Members are resolved from a Guid user id first, or else from an active card found by any of its
 * identifiers. A movement id that is missing or not a Guid makes Find throw a NotFound fault.
 * Cancelling only clears the status flag, so the row stays.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using Internal = ESPORT.Resources.Internal;
using Movement = ESPORT.Contracts.AccessControlMovement;
using MovementRequest = ESPORT.Data.AccessControlMovement.AccessControlMovementRequest;
using ResourceUtilities = ESPORT.Resources.Utilities;

namespace ESPORT.BLLv3.AccessControlMovement
{
    /// <summary>
    /// Single access-control movements (table spomovime, companions in spomovaco, as the offline
    /// import writes them): record, read, change state, cancel, list, and explain a refused access
    /// with the device messages (spodispositivosmensagens).
    /// </summary>
    public class AccessControlMovement : BaseManager
    {
        public Movement GetAccessControlMovement(string id, AccessControlMovementInputParameters request)
        {
            // A null request only means the error message has no language.
            return ToContract(Find(id, request?.Language));
        }

        /// <summary>
        /// Records a movement. With a null id the movement is manual (mov_manual) and is described
        /// wholly by the request; otherwise id is the movement's id.
        /// </summary>
        public Movement SetAccessControlMovement(string id, MovementRequest request)
        {
            // A null request or null parameters fall back to defaults: now, entry direction and
            // status "OK".
            var p = request?.Parameters ?? new AccessControlMovementInputParameters();
            var card = FindCard(p.Identifier);
            // A UserId that parses as a Guid takes precedence over the card's member. A card with
            // no member is still accepted, and the movement is then recorded with a null member.
            Guid? indId = Guid.TryParse(p.UserId, out var uid) ? uid : card?.car_indid;

            if (indId == null && card == null)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, p.Language, new List<string> { "Identifier" }), HttpStatusCode.ExpectationFailed);

            DateTime movementDate = DateTime.TryParse(p.MovementDate, out var md) ? md : DateTime.Now;
            // Only the first character of the direction is kept, so "ENTRY" becomes "E".
            var way = string.IsNullOrEmpty(p.MovementWay) ? "E" : p.MovementWay.Substring(0, 1);
            var status = string.IsNullOrEmpty(p.Status) ? "OK" : p.Status;

            var mov = new spomovime
            {
                mov_id = Guid.TryParse(id, out var movId) ? movId : Guid.NewGuid(),
                mov_indid = indId,
                mov_status = true,
                mov_sentido = way,
                mov_checkin = 0,
                mov_carnumero = card?.car_numero,
                mov_cenid = p.CenterId,
                mov_data = movementDate,
                mov_dmsgcod = status,
                mov_dmsgcodreal = status,
                mov_disid = p.AccessControlDeviceId,
                mov_msgdisid = p.AccessControlMessageDeviceId,
                mov_scaidentity = p.AccessControlServerId,
                mov_motivo = p.Motivation,
                mov_manual = id == null || (p.ManualMovement ?? false),
                mov_regonline = 0,
                mov_offline = false,
                mov_opinsert = p.UsrId,
                mov_opmodified = p.UsrId,
                mov_dtinsert = DateTime.Now,
                mov_dtmodified = DateTime.Now
            };

            db.spomovime.Add(mov);

            // Anti-passback state follows accepted movements that ask for it, as in the offline import.
            if ((p.PassbackValidation ?? false) && status == "OK" && indId != null)
            {
                // A member's passback row is keyed by the passback number, with −1 when none is
                // given.
                var passback = db.spopassback.FirstOrDefault(c => c.pbk_indid == indId && c.pbk_id == (p.PassbackNumber ?? -1));

                if (passback == null)
                    db.spopassback.Add(new spopassback { pbk_id = p.PassbackNumber ?? -1, pbk_indid = indId.Value, pbk_data = movementDate, pbk_passback = way == "E" });
                else if (!(passback.pbk_data >= movementDate))
                {
                    passback.pbk_passback = way == "E";
                    passback.pbk_data = movementDate;
                }
            }

            db.SaveChanges();

            // The movement is reloaded with its member so that the contract carries the name.
            return ToContract(db.spomovime.Include(c => c.spoindividuos).First(c => c.mov_id == mov.mov_id));
        }

        /// <summary>
        /// Changes the state of a movement: NewMovementStatus sets its message code, MovementState
        /// its status.
        /// </summary>
        public Movement UpdateAccessControlMovement(string id, AccessControlMovementInputParameters request)
        {
            var mov = Find(id, request?.Language);

            // An empty NewMovementStatus leaves the message code as it is, and a null state or
            // motivation leaves those fields as they are. The modifying user and date are always
            // overwritten.
            if (!string.IsNullOrEmpty(request.NewMovementStatus)) mov.mov_dmsgcod = request.NewMovementStatus;
            if (request.MovementState != null) mov.mov_status = request.MovementState;
            if (request.Motivation != null) mov.mov_motivo = request.Motivation;
            mov.mov_opmodified = request.UsrId;
            mov.mov_dtmodified = DateTime.Now;

            db.SaveChanges();

            return ToContract(mov);
        }

        /// <summary>
        /// Cancels a movement (mov_status false), so the counts and lists leave it out.
        /// </summary>
        public Movement DeleteAccessControlMovement(string id, AccessControlMovementInputParameters request)
        {
            var mov = Find(id, request?.Language);

            mov.mov_status = false;
            // The existing reason is kept when the request gives none.
            mov.mov_motivo = request?.Motivation ?? mov.mov_motivo;
            mov.mov_opmodified = request?.UsrId;
            mov.mov_dtmodified = DateTime.Now;

            db.SaveChanges();

            return ToContract(mov);
        }

        public IEnumerable<Movement> GetAccessControlMovements(AccessControlMovementInputParameters request)
        {
            // A UserId that is not a Guid drops the member filter instead of failing.
            Guid? indId = Guid.TryParse(request.UserId, out var uid) ? uid : (Guid?)null;
            // A default ToDate (DateTime.MinValue) means no upper bound. Each null filter below
            // matches every row, and results come newest first.
            DateTime to = request.ToDate == DateTime.MinValue ? DateTime.MaxValue : request.ToDate;

            var query = db.spomovime.AsNoTracking().Include(c => c.spoindividuos)
                .Where(c => c.mov_data >= request.FromDate && c.mov_data <= to
                            && (request.AccessControlServerId == null || c.mov_scaidentity == request.AccessControlServerId)
                            && (request.AccessControlDeviceId == null || c.mov_disid == request.AccessControlDeviceId)
                            && (request.CenterId == null || c.mov_cenid == request.CenterId)
                            && (indId == null || c.mov_indid == indId)
                            && (request.Status == null || c.mov_dmsgcod == request.Status)
                            && (request.MovementWay == null || c.mov_sentido == request.MovementWay)
                            && (request.ManualMovement == null || c.mov_manual == request.ManualMovement)
                            && (request.MovementState == null || c.mov_status == request.MovementState))
                .OrderByDescending(c => c.mov_data)
                .ToList();

            return query.Select(ToContract).ToList();
        }

        /// <summary>
        /// Tells why the member with the given card (or id) was last refused: the device message
        /// for the code of their latest movement.
        /// </summary>
        public AccessControlProblemSolutionResponse GetAccessControlProblemSolution(string id, MovementRequest request)
        {
            var p = request?.Parameters ?? new AccessControlMovementInputParameters();
            var card = FindCard(p.Identifier ?? id);
            Guid? indId = Guid.TryParse(p.UserId, out var uid) ? uid : card?.car_indid;
            var ind = indId == null ? null : db.spoindividuos.Find(indId);

            if (ind == null)
                return new AccessControlProblemSolutionResponse { Error = true, ErrorMessage = ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, p.Language) };

            // Only active movements count, so a cancelled refusal is never explained.
            var last = db.spomovime.Where(c => c.mov_indid == indId && c.mov_status == true).OrderByDescending(c => c.mov_data).FirstOrDefault();
            var message = last == null ? null : db.spodispositivosmensagens.FirstOrDefault(c => c.dmsg_cod == last.mov_dmsgcod);

            // With no card found by identifier, the member's first active card of type "U"
            // supplies the number.
            card = card ?? ind.spocartoes.FirstOrDefault(c => c.car_tipo == "U" && (c.car_status ?? false));

            return new AccessControlProblemSolutionResponse
            {
                Name = ind.ind_nome,
                CardNumber = card?.car_visnum.ToString(),
                Photo = ind.spoindfotos?.ifo_foto.ToBase64(),
                Message = message?.dmsg_mensagem ?? last?.mov_dmsgcod,
                Error = false
            };
        }

        private spomovime Find(string id, string language)
        {
            // A non-Guid id is treated like an unknown one and ends in the NotFound fault below.
            var mov = Guid.TryParse(id, out var movId) ? db.spomovime.Include(c => c.spoindividuos).FirstOrDefault(c => c.mov_id == movId) : null;

            if (mov == null)
                throw new WebFaultException<string>(ResourceUtilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, language), HttpStatusCode.NotFound);

            return mov;
        }

        /// <summary>
        /// Active card whose key, bar code, number or visible number is the identifier.
        /// </summary>
        private spocartoes FindCard(string identifier)
        {
            if (string.IsNullOrWhiteSpace(identifier)) return null;

            // A non-numeric identifier leaves number at 0, which turns off the card-number and
            // visible-number comparisons.
            int.TryParse(identifier, out var number);

            // Cards whose status is null or false never match. When several cards match, the first
            // the database returns is used.
            return db.spocartoes.FirstOrDefault(c => (c.car_status ?? false) && (c.car_chave == identifier || c.car_codbarras == identifier || c.car_visstr == identifier || (number != 0 && (c.car_numero == number || c.car_visnum == number))));
        }

        private static Movement ToContract(spomovime m)
        {
            return new Movement
            {
                MovementId = m.mov_id,
                Id = m.mov_id,
                IndividualId = m.mov_indid,
                InscriptionId = m.mov_insid,
                SchedulleMasterId = m.mov_homid,
                SchedulleDetailId = m.mov_hodid,
                CardNumberId = m.mov_carnumero,
                CenterId = m.mov_cenid,
                ServerId = m.mov_scaidentity,
                DeviceId = m.mov_disid,
                DisplayDeviceId = m.mov_msgdisid,
                MovementWay = m.mov_sentido,
                Name = m.spoindividuos?.ind_nome,
                Status = m.mov_dmsgcod,
                Date = m.mov_data?.ToString("yyyy-MM-dd HH:mm:ss"),
                Message = m.mov_motivo,
                Companion = m.mov_acompanhante,
                FreeUseBalance = m.mov_ulsaldo,
                FreeUseConsumption = m.mov_ulconsumo,
                PointsBalance = m.mov_ponsaldo,
                PointsConsumption = m.mov_ponconsumo,
                TaxTowels = m.mov_taxtoalhas ?? 0
            };
        }
    }
}
