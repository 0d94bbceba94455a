namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Carries nothing but a person's userHashCode string.
    /// </summary>
    class PersonUpdatedDTO
    {
        public string userHashCode { get; set; }

    }
}
