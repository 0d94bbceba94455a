/*
 * Validates a list of dynamic answer entries against the question group loaded from the database,
 * returning null when they pass and the text "Resposta Invalida" when they fail. Each entry must
 * carry the loaded group's perid. Then, unless the iPerguntaEditable feature is on, the entries
 * marked valor true are matched against that group's possible-answer ids, needing exactly one
 * match under iSomenteUmaOpcao and at least one otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.BLLv3;
using ESPORT.DataModel;
using ESPORT.Enums;
using System.Web.Script.Serialization;
using System.ServiceModel;
using Shared.Printing.EPrint.Document;
using System.Drawing.Printing;
using ESPORT.Contracts;
using Shared.Pagamentos;
using Shared.Pagamentos.EasyPay;
using ESPORT.COM;
using eCom.Interfaces;
using Shared.Pagamentos.MEO;
using Shared.Pagamentos.SIBS;
using Shared.Pagamentos.HiPay;
using eComBox;
using ESPORT.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.Web;
using System.Drawing.Text;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;
using Galtalor.RSA;
using Microsoft.AspNet.Identity;
using Shared.Integration;

namespace ESPORT.BLLv3.ManageUser
{
    public partial class ManageUser : BaseManager
    {
        /// <summary>
        /// Entries in cpreps are read both as members (perid) and through an indexer (prpid,
        /// valor), so each entry must support both kinds of access.
        /// </summary>
        private static string validarQP(List<dynamic> cpreps)
        {
            // The context is disposed on every return path, including the early rejections.
            using (Context db = new Context())
            {
                COMUtilitiesDB cup = new COMUtilitiesDB();
                var perg = cup.GetPerguntas(db);

                foreach (var reps in cpreps)
                {
                    // A single entry from another group rejects the whole list, while an empty
                    // list passes this check.
                    if (reps.perid != perg.per_grp)
                    {
                        return "Resposta Invalida";
                    }
                }
                int i = 0;
                foreach (var c in cpreps)
                {
                    
                    if (c.perid != perg.per_grp)
                    {
                        return "Resposta Invalida";
                    }
                    i++;
                }
             
                // With this feature on, answers are accepted once the group check passes, without
                // looking at which options were chosen.
                if (BLLv3.ManageConfiguracoes.ManageConfiguracoes.isFeatureActive(db, FeaturesFields.iPerguntaEditable))
                {
                    return null;

                }
                var clp = cup.GetPerguntasRespostaObject(db);
                if (BLLv3.ManageConfiguracoes.ManageConfiguracoes.isFeatureActive(db, FeaturesFields.iSomenteUmaOpcao))
                {
                    // An entry counts only if valor is true and its prpid is a possible answer in
                    // the group, and a null prpid is compared as -1. For example, two checked
                    // valid options give a count of 2, so the list is rejected.
                    if (cpreps.Count(c =>
                    {
                        int? prpid = c["prpid"];
                        return c["valor"] == true && clp.lstPergs.SelectMany(p => p.frmformularios_perguntas_respostaspossiveis.Where(o => o.prp_grp == perg.per_grp)).Select(x => x.prpid).ToList().Contains(prpid.GetValueOrDefault(-1));
                    }) != 1)
                    {
                        
                        return "Resposta Invalida";
                    }
                    return null;
                }
                else
                {
                    // Here any one checked valid option is enough, and having none returns the
                    // rejection.
                    if (cpreps.Any(c =>
                    {
                        int? prpid = c["prpid"];
                        return c["valor"] == true && clp.lstPergs.SelectMany(p => p.frmformularios_perguntas_respostaspossiveis.Where(o => o.prp_grp == perg.per_grp)).Select(x => x.prpid).ToList().Contains(prpid.GetValueOrDefault(-1));
                    }) == false)
                    {
                        
                        if (cpreps.Any(c =>
                        {
                            int? prpid = c["prpid"];
                            return c["valor"] == true && clp.lstPergs.SelectMany(p => p.frmformularios_perguntas_respostaspossiveis.Where(o => o.prp_grp == perg.per_grp)).Select(x => x.prpid).ToList().Contains(prpid.GetValueOrDefault(-1));
                        }) == false)
                        {
                         
                            return "Resposta Invalida";
                        }
                    }
                    return null;
                }




            }
        }
    }
}
