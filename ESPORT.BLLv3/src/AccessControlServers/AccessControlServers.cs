/*
 * Lists and registers access-control servers. The read path filters by id and by the centers of
 * each server's devices, then builds a display name. The write path looks up a server by id,
 * creating it if absent or updating its last start time otherwise, and returns it as a one-item
 * list.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.COM;
using ESPORT.Data;
using ESPORT.Enums;

namespace ESPORT.BLLv3.AccessControlServers
{
    public class AccessControlServers : BaseManager
    {
        public IEnumerable<AccessControlServer> GetAccessControlServers(ESPORT.Data.AccessControlServer.AccessControlServerRequest input)
        {
            // A server passes the center filter only if at least one of its devices has a center
            // in AvailableCenters, so servers with no devices are left out whenever that list is
            // given.
            var dbServers = db.sposerversca
                .AsNoTracking()
                .Where(p => (input.Id == null || p.sca_id == input.Id)
                            && (input.AvailableCenters == null
                                || p.spodispositivos.Any(d => input.AvailableCenters.Contains(d.dis_cenid)))
                ).ToList();
            // Missing dates fall back to the current time. Name is sca_nome, or sca_id when the
            // name is blank, followed by ", " and the center description when a center is
            // attached. For example, id 7 with no name and center "Main" gives "7, Main".
            var acs = dbServers
                        .Select(p => new AccessControlServer()
                        {
                            Id = p.sca_id,
                            Identity = p.sca_identity,
                            IPV4 = p.sca_ipv4,
                            IPV6 = p.sca_ipv6,
                            LastRun = p.sca_dataultarranque ?? DateTime.Now,
                            RegisterDate = p.sca_dataregisto ?? DateTime.Now,
                            Name = $"{(!string.IsNullOrWhiteSpace(p.sca_nome) ? p.sca_nome : p.sca_id)}{(p.spocentros != null ? ", " + p.spocentros.cen_descricao : "")}",
                            Status = p.sca_status
                        })
                        .OrderBy(p => p.Id)
                        .ToList();
            return acs;
        }

        public IEnumerable<AccessControlServer> SetAccessControlServers(ESPORT.Data.AccessControlServer.AccessControlServerRequest input)
        {
            var result = new List<ESPORT.Contracts.AccessControlServer>();
            var acWorkstation = db.sposerversca.FirstOrDefault(p => p.sca_id == input.Id);
            // A new server starts active with both dates set to now. An existing one only gets its
            // last start time updated, so IP addresses and a Windows user sent for it are not
            // stored.
            if (acWorkstation == null)
            {
                acWorkstation = new ESPORT.DataModel.sposerversca
                {
                    sca_id = input.Id,
                    sca_ipv4 = input.IPV4,
                    sca_ipv6 = input.IPV6,
                    sca_dataregisto = DateTime.Now,
                    sca_dataultarranque = DateTime.Now,
                    sca_status = true,
                    sca_windowsuser = input.WindowsUser,
                };
                db.sposerversca.Add(acWorkstation);
                db.SaveChanges();
            }
            else
            {
                acWorkstation.sca_dataultarranque = DateTime.Now;
                db.SaveChanges();
            }
            result.Add(new Contracts.AccessControlServer()
            {
                Id = acWorkstation.sca_id,
                Identity = acWorkstation.sca_identity,
                IPV4 = acWorkstation.sca_ipv4,
                IPV6 = acWorkstation.sca_ipv6,
                Status = acWorkstation.sca_status,
                LastRun = acWorkstation.sca_dataultarranque ?? DateTime.Now,
                RegisterDate = acWorkstation.sca_dataregisto ?? DateTime.Now,
            });
            return result;
        }
    }
}
