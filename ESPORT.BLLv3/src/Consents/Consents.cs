/*
 * Reads consent definitions and an individual's stored answers from the data context and turns
 * them into contract objects. The int overload returns consents whose status is not false and
 * whose definition is non-empty, optionally limited to one id. The string overload starts from
 * GetActiveConsents, builds one unanswered EsportConsent per definition, then overlays the stored
 * record matching each consent. GetActiveConsents keeps active, explicitly non-implicit consents
 * and may append the record with id -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Interfaces;

namespace ESPORT.BLLv3.Consents
{
  public class Consents : BaseManager
  {
    /// <summary>
    /// Get Consents for representative selector
    /// </summary>
    /// <param name="id">Optional</param>
    public List<ConsentField> GetConsents(int? id, GeneralInputParameters input)
    {
      // A null cons_status passes this filter, unlike GetActiveConsents, which needs true; a null
      // order becomes 0.
      return
        db.spoconsentimento.Where(c => (!id.HasValue || c.cons_id == id.Value) && c.cons_status != false && !string.IsNullOrEmpty(c.cons_definicao))
          .Select(c => new ConsentField
          {
            Id = c.cons_id,
            Title = c.cons_titulo,
            Definition = c.cons_definicao,
            Order = c.cons_order ?? 0,
            IsVisible = c.cons_visible,
            IsMandatory = c.cons_obrigatorio ?? false,
            IsImplicit = c.cons_implicito ?? false
          })
          .ToList() ?? new List<ConsentField>();
    }

    /// <summary>
    /// Gets Individual Consent record contracts
    /// </summary>
    /// <param name="indvId"></param>
    /// <param name="person">Whether or not it should return the same consents as the entity correspondent of the operator, "9" is for EntityID</param>
    public List<IConsent> GetConsents(string indvId, string person = null)
    {
      Guid indId;
      
      var lstConsents = new List<IConsent>();
      
      try
      {
        var consentimentos = GetActiveConsents();

        if (consentimentos.Count > 0)
        {
          foreach (var consentimento in consentimentos)
          {
            // Each entry starts unanswered (Value false); null validity days and required flags
            // become 0 and false.
            var item = new EsportConsent()
            {
              ConsentID = consentimento.cons_id,
              Category = consentimento.cons_tipoconsentimento,
              Description = consentimento.cons_definicao,
              Title = consentimento.cons_titulo,
              ValidDays = consentimento.cons_validadeconsentimento.GetValueOrDefault(),
              Required = consentimento.cons_obrigatorio.GetValueOrDefault(),
              Value = false
            };
            lstConsents.Add(item);
          }

          // With a blank indvId the defaults are returned as built; a non-GUID string makes the
          // Guid constructor throw, and the exception is rethrown.
          if (!string.IsNullOrWhiteSpace(indvId))
          {
            indId = new Guid(indvId);

            // Person "9" matches on icons_prpid; any other value, including null, matches on
            // icons_indid.
            var si = db.spoindividuosconsentimentos.Where(c =>
                            (person != "9" && c.icons_indid == indId) || (person == "9" && c.icons_prpid == indId)).ToList();

            if (si.Count > 0)
            {
              foreach (EsportConsent cons in lstConsents)
              {
                // Only the first record per consent id is used if several exist.
                var item = si.Where(c => c.icons_consid == cons.ConsentID).FirstOrDefault();

                if (item != null)
                {
                  // One lookup per matched consent; Operator stays null when no individual matches
                  // icons_opmodified.
                  var op = db.spoindividuos.Where(i => i.ind_id == item.icons_opmodified).FirstOrDefault();

                  cons.IndConsentID = item.icons_id;
                  // Missing dates become DateTime.MinValue.
                  cons.Data = item.icons_data.GetValueOrDefault();
                  cons.Expires = item.icons_validade.GetValueOrDefault();
                  cons.Operator = op?.ind_nome;
                  cons.Required = cons.Required;
                  cons.Value = item.icons_value.GetValueOrDefault();
                }
              }
            }
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
      return lstConsents;
    }

    public List<spoconsentimento> GetActiveConsents()
    {
      var lstConsents = new List<spoconsentimento>();

      try
      {
        // Status is filtered in the query, implicitness in memory; a null cons_implicito is
        // excluded, since null == false is false.
        lstConsents = db.spoconsentimento
          .Where(c => c.cons_status == true)
          .ToList()
          .Where(c => c.cons_implicito == false)
          .ToList();

        if (lstConsents.Any(c => c.cons_tipoconsentimento == "Comunicacao"))
        {
          // Checking first keeps the -1 record from being added twice when it is already active.
          if (!lstConsents.Any(c => c.cons_id == -1))
          {
            var promocoes = db.spoconsentimento.Where(c => c.cons_id == -1).FirstOrDefault();

            if (promocoes != null)
            {
              lstConsents.Add(promocoes);
            }
          }
        }

      }
      catch (Exception)
      {
        throw;
      }
      return lstConsents;
    }
  }
}
