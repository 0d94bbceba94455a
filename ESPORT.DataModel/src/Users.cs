/*
 * Holds one user account: sign-in and security fields, status and audit values, a set of nullable
 * per-application flags, and navigation properties to related entities. The constructor fills
 * every collection navigation with an empty HashSet, while the two single-entity navigations,
 * spoindividuos and spoentidades, start null. The related types UsersClaim, UsersRole, UsersToken,
 * UsersLogin, UsersLogins and UsersPhotos each point back through their own Users property and
 * carry this user's string Id in a string UserId.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class Users
    {
        /// <summary>
        /// Creates all 27 collection navigations as empty HashSets, so callers can Add or enumerate
        /// at once without a null check; the single navigations are not touched here and stay null
        /// until assigned. A HashSet ignores an Add of an element it already holds.
        /// </summary>
        public Users()
        {
            this.portalcarrinhocompras_master = new HashSet<portalcarrinhocompras_master>();
            this.portalseccoessa = new HashSet<portalseccoessa>();
            this.portalseccoessa1 = new HashSet<portalseccoessa>();
            this.UsersRole = new HashSet<UsersRole>();
            this.UsersLogins = new HashSet<UsersLogins>();
            this.UsersPhotos = new HashSet<UsersPhotos>();
            this.portalseccoessa_traducoes = new HashSet<portalseccoessa_traducoes>();
            this.portalseccoessa_traducoes1 = new HashSet<portalseccoessa_traducoes>();
            this.portalseccoes_traducoes = new HashSet<portalseccoes_traducoes>();
            this.portalseccoes_traducoes1 = new HashSet<portalseccoes_traducoes>();
            this.portalseccoes = new HashSet<portalseccoes>();
            this.portalseccoes1 = new HashSet<portalseccoes>();
            this.UsersClaim = new HashSet<UsersClaim>();
            this.UsersLogin = new HashSet<UsersLogin>();
            this.UsersToken = new HashSet<UsersToken>();
            this.portalseccoesapp = new HashSet<portalseccoesapp>();
            this.portalseccoesapp1 = new HashSet<portalseccoesapp>();
            this.portalseccoesapp_imagens = new HashSet<portalseccoesapp_imagens>();
            this.portalseccoesapp_imagens1 = new HashSet<portalseccoesapp_imagens>();
            this.portalseccoesapp_traducoes = new HashSet<portalseccoesapp_traducoes>();
            this.portalseccoesapp_traducoes1 = new HashSet<portalseccoesapp_traducoes>();
            this.manindicador = new HashSet<manindicador>();
            this.manindicador1 = new HashSet<manindicador>();
            this.maninstalacao = new HashSet<maninstalacao>();
            this.maninstalacao1 = new HashSet<maninstalacao>();
            this.manregisto = new HashSet<manregisto>();
            this.manregisto1 = new HashSet<manregisto>();
        }
        /// <summary>
        /// Stored as a string, and every dependent type shown here refers back to it through a
        /// string UserId.
        /// </summary>
        public string Id { get; set; }
        public string Email { get; set; }
        public bool EmailConfirmed { get; set; }
        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }
        public string PhoneNumber { get; set; }
        public bool PhoneNumberConfirmed { get; set; }
        public bool TwoFactorEnabled { get; set; }
        /// <summary>
        /// LockoutEndDateUtc and LockoutEnd, a DateTimeOffset, are two independent properties;
        /// nothing in this class copies one into the other, so code that sets one must decide
        /// whether to set both.
        /// </summary>
        public Nullable<System.DateTime> LockoutEndDateUtc { get; set; }
        public bool LockoutEnabled { get; set; }
        /// <summary>
        /// Plain int counter with no bounds check here; a new instance starts it at 0.
        /// </summary>
        public int AccessFailedCount { get; set; }
        public string UserName { get; set; }
        public Nullable<System.Guid> IndId { get; set; }
        /// <summary>
        /// Non-nullable, so a new instance starts with Status false; StatusChangeUserId and
        /// StatusChangeDateTime below are set independently of it.
        /// </summary>
        public bool Status { get; set; }
        public string StatusChangeUserId { get; set; }
        public Nullable<System.DateTime> StatusChangeDateTime { get; set; }
        public string OpModified { get; set; }
        public Nullable<System.DateTime> DtModified { get; set; }
        public Nullable<System.Guid> EntId { get; set; }
        public string SecurityCode { get; set; }
        public Nullable<System.DateTime> SecurityCodeTimestamp { get; set; }
        public Nullable<System.DateTime> LastPasswordChangedDate { get; set; }
        /// <summary>
        /// Each App flag is a nullable bool, so null is a third state apart from false; a test such
        /// as AppAdmin == true is false when the value is null.
        /// </summary>
        public Nullable<bool> AppAdmin { get; set; }
        public Nullable<bool> AppEsport { get; set; }
        public Nullable<bool> AppAccess { get; set; }
        public Nullable<bool> AppProfessional { get; set; }
        public Nullable<bool> AppMan { get; set; }
        public Nullable<bool> AppThirds { get; set; }
        /// <summary>
        /// NormalizedEmail and NormalizedUserName are stored beside Email and UserName and are not
        /// derived from them here; changing one without the other leaves them out of step.
        /// </summary>
        public string NormalizedEmail { get; set; }
        public string ConcurrencyStamp { get; set; }
        public Nullable<System.DateTimeOffset> LockoutEnd { get; set; }
        public string Discriminator { get; set; }
        public string NormalizedUserName { get; set; }
    
        public virtual ICollection<portalcarrinhocompras_master> portalcarrinhocompras_master { get; set; }
        public virtual ICollection<portalseccoessa> portalseccoessa { get; set; }
        /// <summary>
        /// Each collection ending in 1 is a separate set from its unsuffixed twin of the same
        /// element type; an item added to one does not appear in the other.
        /// </summary>
        public virtual ICollection<portalseccoessa> portalseccoessa1 { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual ICollection<UsersRole> UsersRole { get; set; }
        /// <summary>
        /// UsersLogins (Id, DateTime, AppType) and UsersLogin below (LoginProvider, ProviderKey)
        /// are different types despite the near names.
        /// </summary>
        public virtual ICollection<UsersLogins> UsersLogins { get; set; }
        public virtual ICollection<UsersPhotos> UsersPhotos { get; set; }
        public virtual ICollection<portalseccoessa_traducoes> portalseccoessa_traducoes { get; set; }
        public virtual ICollection<portalseccoessa_traducoes> portalseccoessa_traducoes1 { get; set; }
        public virtual ICollection<portalseccoes_traducoes> portalseccoes_traducoes { get; set; }
        public virtual ICollection<portalseccoes_traducoes> portalseccoes_traducoes1 { get; set; }
        public virtual ICollection<portalseccoes> portalseccoes { get; set; }
        public virtual ICollection<portalseccoes> portalseccoes1 { get; set; }
        public virtual ICollection<UsersClaim> UsersClaim { get; set; }
        public virtual ICollection<UsersLogin> UsersLogin { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual ICollection<UsersToken> UsersToken { get; set; }
        public virtual ICollection<portalseccoesapp> portalseccoesapp { get; set; }
        public virtual ICollection<portalseccoesapp> portalseccoesapp1 { get; set; }
        public virtual ICollection<portalseccoesapp_imagens> portalseccoesapp_imagens { get; set; }
        public virtual ICollection<portalseccoesapp_imagens> portalseccoesapp_imagens1 { get; set; }
        public virtual ICollection<portalseccoesapp_traducoes> portalseccoesapp_traducoes { get; set; }
        public virtual ICollection<portalseccoesapp_traducoes> portalseccoesapp_traducoes1 { get; set; }
        public virtual ICollection<manindicador> manindicador { get; set; }
        public virtual ICollection<manindicador> manindicador1 { get; set; }
        public virtual ICollection<maninstalacao> maninstalacao { get; set; }
        public virtual ICollection<maninstalacao> maninstalacao1 { get; set; }
        public virtual ICollection<manregisto> manregisto { get; set; }
        public virtual ICollection<manregisto> manregisto1 { get; set; }
    }
}
