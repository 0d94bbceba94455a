using System;

namespace Shared.AccessControl.Interfaces
{
    public interface IAccessMovement
    {
        string Tag { get; set; }
        string ScheduleID { get; set; }
        string AccessStatus { get; set; }
        /// <summary>
        /// Nullable, so a movement may carry no access date.
        /// </summary>
        DateTime? AccessDate { get; set; }
        /// <summary>
        /// Distinct from AccessStatus. This is a boolean outcome, while AccessStatus is free text.
        /// </summary>
        bool Status { get; set; }

        //Saida Não identificada
        string Way { get; set; }
        //Online - Refere o id do movimento do gestor de acessos
        string ExternalId { get; set; }
        //Online - Refere o erro devolvido pelo gestor de acessos
        string Error { get; set; }
        //Online - Refere o descrição do erro devolvido pelo gestor de acessos
        string ErrorMessage { get; set; }

    }
}
