using System;
namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Entity service for authentication.
	/// </summary>
	public class ZendelinAuthentication
	{
		#region Properties 

		/// <summary>
		/// Gets or sets the id of session.
		/// </summary>
		/// <value>
		/// Session id.
		/// </value>
		public string SessionID { get; set; }

		/// <summary>
		/// Gets or sets the id of token.
		/// </summary>
		/// <value>
		/// Token id.
		/// </value>
		public string TokenID { get; set; }

		/// <summary>
		/// Gets or sets the authentication time.
		/// </summary>
		/// <value>
		/// The time.
		/// </value>
		public DateTime AuthTime { get; set; }

		#endregion
	}
}
