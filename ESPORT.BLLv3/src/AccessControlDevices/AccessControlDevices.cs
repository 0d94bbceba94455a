/*
 * Lists access-control devices that are attached to a server, optionally narrowed to one server,
 * and returns each one in the contract shape, sorted by name. The database is queried once.
 * Mapping and ordering then happen in memory on the loaded list.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.COM;
using ESPORT.Data;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.AccessControlDevices
{
    public class AccessControlDevices : BaseManager
    {
        /// <summary>
        /// The id parameter is a server identity given as text, and a null id returns the devices
        /// of every server.
        /// </summary>
        public IEnumerable<AccessControlDevice> GetAccessControlDevices(string id, GeneralInputParameters input)
        {
            int? scaId = null;
            // A non-numeric id leaves scaId null, but the filter below is still applied because
            // only a null id skips it, so such a call is not treated like a null id.
            if (int.TryParse(id, out var convertedScaId)) { scaId = convertedScaId; }
            // Include loads the server and the model in the same query because the mapping after
            // ToList reads their fields. Devices without a server are dropped, and the match is on
            // sca_identity, not on sca_id.
            var dbDevices =
            db.spodispositivos
                .AsNoTracking()
                .Include("sposerversca")
                .Include("spodispositivosmodelos")
                .Where(p => p.sposerversca != null && (id == null || p.sposerversca.sca_identity == scaId))
                .ToList();
            return dbDevices
                    .Select(p =>
                    {
                        // A missing dis_scaidentity becomes -1. The model fields use ?. so a
                        // device with no model gets nulls there. ModelId and DisplayModelId both
                        // come from dis_dismid.
                        var device = new AccessControlDevice()
                        {
                            Id = p.dis_id,
                            Name = p.dis_nome,
                            Port = p.dis_port,
                            IPV4 = p.dis_ipv4,
                            IPV6 = p.dis_ipv6,
                            Parameters = p.dis_parameters,
                            Status = p.dis_status,
                            ScaIdentity = p.dis_scaidentity ?? -1,
                            ScaId = p.sposerversca.sca_id,
                            CenterId = p.dis_cenid,
                            DisplayModelId = p.dis_dismid,
                            AccessControl = p.dis_acessos,
                            AssignCardId = p.dis_atribuirid,
                            Deliveries = p.dis_entregas,
                            Display = p.dis_display,
                            ExternalRele = p.dis_releexterno,
                            Rele = p.dis_rele,
                            Rele2 = p.dis_rele2,
                            ReleType = p.dis_reletipo,
                            ReleTime = p.dis_reletempo,
                            NPassback = p.dis_npassback,
                            Way = p.dis_sentido,
                            ValidatePassback = p.dis_validapassback,
                            HumanResourcesControl = p.dis_controloponto,
                            ParkingDevice = p.dis_parque,
                            ForgotCard = p.dis_esquecicartao,
                            ModelId = p.dis_dismid,
                            ModelDescription = p.spodispositivosmodelos?.dism_descricao,
                            Baudrate = p.spodispositivosmodelos?.dism_baudrate,
                            Parity = p.spodispositivosmodelos?.dism_parity,
                            Databits = p.spodispositivosmodelos?.dism_databits,
                            StopBits = p.spodispositivosmodelos?.dism_stopbits,
                            Type = p.spodispositivosmodelos?.dism_tipo,
                            Visible = p.spodispositivosmodelos?.dism_visivel,
                            ReadingRules = p.dis_regrasleitura,
                            CitizenCardRederNumber = p.dis_ccnumero,
                        };

                        return device;
                    })
                    .OrderBy(p => p.Name)
                    .ToList();

        }
    }
}
