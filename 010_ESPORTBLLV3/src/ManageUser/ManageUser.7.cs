using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.BLLv3;
using ESPORT.Contracts.ManageUser;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces.Entities;
using ESPORT.Enums.Pagamentos;
using Shared.Licenciamento.CPAT;
using SOAP_PDV;
using System.Web.Script.Serialization;
using System.ServiceModel;
using Shared.Printing.EPrintManager;
using Shared.Printing.EPrint.Document;
using System.Drawing.Printing;
using ESPORT.Contracts;
using ESPORT.Contracts.Configuracoes;
using Shared.Pagamentos;
using Shared.Pagamentos.Base;
using Shared.Pagamentos.EasyPay;
using ESPORT.BLLv3.Agregado_Armazem;
using ESPORT.Contracts.Agregado_Carrinho;
using ESPORT.Contracts.Agregado_Armazem;
using ESPORT.COM;
using eCom.Interfaces;
using Shared.Pagamentos.MEO;
using Shared.Pagamentos.SIBS;
using Shared.Pagamentos.HiPay;
using ESPORT.Contracts.Faturacao;
using ESPORT.Enums.Produtos;
using eComBox;
using ECL;
using ESPORT.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.Web;
using System.Drawing.Text;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;
using ESPORT.AUTH;
using static ESPORT.Utilities.Utils;
using Galtalor.RSA;
using Shared.Printing.EPrint.ObjectBuilder;
using Shared.Printing.EPrint.Document.Enums;
using Microsoft.AspNet.Identity;
using ESPORT.DataModel.AgregadoArmazem;
using Shared.Licenciamento.CPATV1.Hash256;
using Shared.Integration;
using ESPORT.BLLv3.ManageCarrinho;
using ESPORT.DataModel.AgregadoCarrinho;

namespace ESPORT.BLLv3.ManageUser
{
    public partial class ManageUser : BaseManager
    {
        private static string validarQP(List<dynamic> cpreps)
        {
            using (Context db = new Context())
            {
                COMUtilitiesDB cup = new COMUtilitiesDB();
                var perg = cup.GetPerguntas(db);

                foreach (var reps in cpreps)
                {
                    if (reps.perid != perg.per_grp)
                    {
                        return null;
                    }
                }
                int i = 0;
                foreach (var c in cpreps)
                {
                    
                    if (i != perg.per_grp)
                    {
                        return null;
                    }
                    i++;
                }
             
                if (BLLv3.ManageConfiguracoes.ManageConfiguracoes.isFeatureActive(db, FeaturesFields.iPerguntaEditable))
                {
                    return null;

                }
                var clp = cup.GetPerguntasRespostaObject(db);
                if (BLLv3.ManageConfiguracoes.ManageConfiguracoes.isFeatureActive(db, FeaturesFields.iSomenteUmaOpcao))
                {
                    if (cpreps.Any(c =>
                    {
                        int? prpid = c["prpid"];
                        return c["valor"] == true && clp.lstPergs.SelectMany(p => p.frmformularios_perguntas_respostaspossiveis.Where(o => o.prp_grp == perg.per_grp)).Select(x => x.prpid).ToList().Contains(prpid.GetValueOrDefault(-1));
                    }) == false)
                    {
                        
                        return "Resposta Invalida";
                    }
                    return null;
                }
                else
                {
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
