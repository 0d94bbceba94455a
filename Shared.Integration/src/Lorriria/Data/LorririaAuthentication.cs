using System;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Lorriria entity definition
    /// </summary>
    public class LorririaAuthentication
{
    /// <summary>
    /// Gets or sets the session id
    /// </summary>
    public string SessionID { get; set; }

    /// <summary>
    /// Gets or sets the authentication time.
    /// </summary>
    public DateTime AuthTime { get; set; }

}

}
