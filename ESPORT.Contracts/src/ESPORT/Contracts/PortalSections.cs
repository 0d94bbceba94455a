/*
 * Serializable data contracts for sections and their translations and images, slides, news,
 * vouchers and their sold copies and details, payment methods, recurring-payment mandates,
 * document results, consent fields and postal addresses. None of the classes holds logic. Each is
 * a set of auto-properties that DataContractSerializer reads and writes member by member, so any
 * rule a consumer depends on is kept by whoever fills them. No [DataMember] sets Name or Order, so
 * each property name is its wire name. Members are written alphabetically, and a derived
 * contract's base-class members come before its own.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
	/// <summary>
	/// The widest section shape: styled text blocks, behaviour flags, feedback thresholds and
	/// messages, plus image and translation lists. Images and Translations stay null unless the
	/// producer assigns them or the payload contains their elements, so readers must test for null
	/// before iterating.
	/// </summary>
	[DataContract]
	public class PortalSection {
		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string TitleStyle { get; set; }
		[DataMember]
		public string Subtitle { get; set; }
		[DataMember]
		public string SubtitleStyle { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string TextStyle { get; set; }
		[DataMember]
		public string Footer { get; set; }
		[DataMember]
		public string FooterStyle { get; set; }
		[DataMember]
		public string ImageStyle { get; set; }
		[DataMember]
		public string Parameters { get; set; }
		[DataMember]
		public string Form { get; set; }
		/// <summary>
		/// Nullable, so an unset flow is distinct from 0. With EmitDefaultValue left at true, a
		/// null is still written as a nil element rather than omitted.
		/// </summary>
		[DataMember]
		public short? LoginFlow { get; set; }
		[DataMember]
		public bool StepActivities { get; set; }
		[DataMember]
		public bool StepShopping { get; set; }
		[DataMember]
		public bool RedirectButton { get; set; }
		[DataMember]
		public bool ShowPaymentMethod { get; set; }
		[DataMember]
		public bool Published { get; set; }
		[DataMember]
		public bool HasCopy { get; set; }
		[DataMember]
		public short CardSize { get; set; }
		/// <summary>
		/// Null when the section carries no project.
		/// </summary>
		[DataMember]
		public Guid? ProjectId { get; set; }
		/// <summary>
		/// Only a stored position. Nothing in these classes sorts sections by it, and as a short it
		/// is limited to -32768..32767.
		/// </summary>
		[DataMember]
		public short Order { get; set; }
		[DataMember]
		public short Type { get; set; }
		[DataMember]
		public string Filter { get; set; }
		[DataMember]
		public int MinValueFeedback { get; set; }
		/// <summary>
		/// Unlike MinValueFeedback this is a string, so any numeric comparison between the two
		/// needs a parse first, and that parse fails on non-numeric text.
		/// </summary>
		[DataMember]
		public string MaxValueFeedback { get; set; }
		[DataMember]
		public string MinMessage { get; set; }
		[DataMember]
		public string MidMessage { get; set; }
		[DataMember]
		public string MaxMessage { get; set; }
		[DataMember]
		public short? Layout { get; set; }

		[DataMember]
		public List<PortalSectionImage> Images { get; set; }
		[DataMember]
		public List<SectionTranslation> Translations { get; set; }
	}

	/// <summary>
	/// A narrower variant of PortalSection. It adds the nullable DeviceId and lacks LoginFlow,
	/// RedirectButton, ShowPaymentMethod, Published, HasCopy and the feedback values and messages.
	/// The two classes share no base type, so copying between them means mapping each field by
	/// hand.
	/// </summary>
	[DataContract]
	public class SASections {
		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public int? DeviceId { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string TitleStyle { get; set; }
		[DataMember]
		public string Subtitle { get; set; }
		[DataMember]
		public string SubtitleStyle { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string TextStyle { get; set; }
		[DataMember]
		public string Footer { get; set; }
		[DataMember]
		public string FooterStyle { get; set; }
		[DataMember]
		public string ImageStyle { get; set; }
		[DataMember]
		public string Parameters { get; set; }
		[DataMember]
		public string Form { get; set; }
		[DataMember]
		public bool StepActivities { get; set; }
		[DataMember]
		public bool StepShopping { get; set; }
		[DataMember]
		public short CardSize { get; set; }
		[DataMember]
		public Guid? ProjectId { get; set; }
		[DataMember]
		public short Order { get; set; }
		[DataMember]
		public short Type { get; set; }
		[DataMember]
		public string Filter { get; set; }
		[DataMember]
		public short? Layout { get; set; }

		[DataMember]
		public List<PortalSectionImage> Images { get; set; }
		[DataMember]
		public List<SectionTranslation> Translations { get; set; }
	}

	/// <summary>
	/// A text-only variant with no style strings, CardSize, Layout or feedback members. Its image
	/// and translation collections are typed as IEnumerable, so a consumer must materialise a list
	/// before it can add entries.
	/// </summary>
	[DataContract]
	public class AppSection {
		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Subtitle { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string Footer { get; set; }
		[DataMember]
		public string Parameters { get; set; }
		[DataMember]
		public string Form { get; set; }
		[DataMember]
		public bool StepActivities { get; set; }
		[DataMember]
		public bool StepShopping { get; set; }
		[DataMember]
		public bool RedirectButton { get; set; }
		[DataMember]
		public bool Published { get; set; }
		[DataMember]
		public bool HasCopy { get; set; }
		[DataMember]
		public Guid? ProjectId { get; set; }
		[DataMember]
		public short Order { get; set; }
		[DataMember]
		public short Type { get; set; }
		[DataMember]
		public string Filter { get; set; }
		[DataMember]
		public IEnumerable<PortalSectionImage> Images { get; set; }
		[DataMember]
		public IEnumerable<SectionTranslation> Translations { get; set; }
	}

	/// <summary>
	/// One language's version of a section's Title, Subtitle, Text and Footer, keyed by
	/// LanguageCode. Nothing here stops two entries in one Translations list from having the same
	/// code.
	/// </summary>
	[DataContract]
	public class SectionTranslation {
		[DataMember]
		public string LanguageCode { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Subtitle { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string Footer { get; set; }
	}

	/// <summary>
	/// Same shape as SectionTranslation plus the Mobile and Popup texts.
	/// </summary>
	[DataContract]
	public class ActivityTranslation {
		[DataMember]
		public string LanguageCode { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Subtitle { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string Mobile { get; set; }
		[DataMember]
		public string Popup { get; set; }
		[DataMember]
		public string Footer { get; set; }
	}

	/// <summary>
	/// This class has no [DataContract], so DataContractSerializer treats it as a plain type and
	/// writes every public read/write property whether or not it carries [DataMember]. Any property
	/// added here goes on the wire even without the attribute.
	/// </summary>
	public class TicketTranslation {
		[DataMember]
		public string LanguageCode { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Subtitle { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public string Footer { get; set; }
	}

	/// <summary>
	/// Also lacks [DataContract], so the same plain-type rule applies. It uses Body and Summary
	/// where the section translations use Text and Footer.
	/// </summary>
	public class NewsTranslation {
		[DataMember]
		public string LanguageCode { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Body { get; set; }
		[DataMember]
		public string Summary { get; set; }
	}

	/// <summary>
	/// An image carried inline as a string together with its MimeType. ImageType may be null, and
	/// Order is the image's position value inside a section's Images list.
	/// </summary>
	[DataContract]
	public class PortalSectionImage {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string Image { get; set; }
		[DataMember]
		public string MimeType { get; set; }
		[DataMember]
		public int? ImageType { get; set; }
		[DataMember]
		public short Order { get; set; }
	}

	/// <summary>
	/// Holds the picture both as raw bytes (ByteImage) and as a string (Image). These are
	/// independent properties, so a producer may fill either or both and a reader must check which
	/// one is set. StartDate and EndDate are nullable, leaving either bound open.
	/// </summary>
	[DataContract]
	public class PortalSlide {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public byte[] ByteImage { get; set; }
		[DataMember]
		public string Image { get; set; }
		[DataMember]
		public string Filename { get; set; }
		[DataMember]
		public string MimeType { get; set; }
		[DataMember]
		public DateTime? StartDate { get; set; }
		[DataMember]
		public DateTime? EndDate { get; set; }
	}

	/// <summary>
	/// Id is a non-nullable Guid, so a news item built without one carries Guid.Empty rather than
	/// null.
	/// </summary>
	[DataContract]
	public class News {
		[DataMember]
		public Guid Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Summary { get; set; }
		[DataMember]
		public string Body { get; set; }
		[DataMember]
		public DateTime? Date { get; set; }
		[DataMember]
		public DateTime? ExpirationDate { get; set; }
		[DataMember]
		public string Parameters { get; set; }
		[DataMember]
		public byte[] ByteImage { get; set; }
		[DataMember]
		public string Image { get; set; }
		[DataMember]
		public List<NewsTranslation> Translations { get; set; }
	}

	/// <summary>
	/// Base contract for UserVoucher. TaxId and the embedded Tax object are separate members, as
	/// are the project-related Project object and the other ids. Nothing here keeps an id and its
	/// object consistent.
	/// </summary>
	[DataContract]
	public class Voucher {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public Guid? TaxId { get; set; }
		[DataMember]
		public Guid? CprId { get; set; }
		[DataMember]
		public Guid? InsId { get; set; }
		[DataMember]
		public string ExternalId { get; set; }
		/// <summary>
		/// sku, activationCode and transactionId are lower-case, and that exact casing is their
		/// wire name. Renaming them to match the other members changes the contract.
		/// </summary>
		[DataMember]
		public string sku { get; set; }
		[DataMember]
		public string activationCode { get; set; }
		[DataMember]
		public string transactionId { get; set; }
		[DataMember]
		public int Type { get; set; }
		[DataMember]
		public int Quantity { get; set; }
		[DataMember]
		public int DaysToExpire { get; set; }
		[DataMember]
		public int NPeriods { get; set; }
		[DataMember]
		public string Filter { get; set; }
		[DataMember]
		public bool Status { get; set; }
		[DataMember]
		public string Error { get; set; }
		[DataMember]
		public Tax Tax { get; set; }
		[DataMember]
		public Project Project { get; set; }
		/// <summary>
		/// Null until assigned, and null after deserializing a payload that omits it.
		/// </summary>
		[DataMember]
		public List<VoucherDetails> LstDetails { get; set; }
	}

	/// <summary>
	/// Inherits every Voucher member and adds sale, use, expiry, price and state data. Because the
	/// base is also a [DataContract], Voucher's members are serialized first, then these, with each
	/// group in alphabetical order. VouId is a separate member from the inherited Id.
	/// </summary>
	[DataContract]
	public class UserVoucher : Voucher {
		[DataMember]
		public int? VouId { get; set; }
		[DataMember]
		public Guid? IndIdSold { get; set; }
		[DataMember]
		public Guid? EntIdSold { get; set; }
		[DataMember]
		public DateTime? DateSold { get; set; }
		[DataMember]
		public DateTime? ExpirationDate { get; set; }
		[DataMember]
		public int NSubs { get; set; }
		[DataMember]
		public DateTime? DateUsed { get; set; }
		[DataMember]
		public bool Used { get; set; }
		[DataMember]
		public DateTime? ToDate { get; set; }
		/// <summary>
		/// Nullable, so a missing price stays distinguishable from a price of 0.
		/// </summary>
		[DataMember]
		public decimal? Price { get; set; }
		[DataMember]
		public Guid? IndId { get; set; }
		/// <summary>
		/// State and PaymentState are plain ints, so any value is accepted.
		/// </summary>
		[DataMember]
		public int State { get; set; }
		[DataMember]
		public int PaymentState { get; set; }
		[DataMember]
		public Tax_UnidUtGrouped Tax_UnidUtGrouped { get; set; }

	}

	/// <summary>
	/// One entry of Voucher.LstDetails. VouId has the same int type as Voucher.Id, and PacId, TaxId
	/// and CprId are each optional.
	/// </summary>
	[DataContract]
	public class VoucherDetails {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public int? VouId { get; set; }
		[DataMember]
		public int? PacId { get; set; }
		[DataMember]
		public Guid? TaxId { get; set; }
		[DataMember]
		public Guid? CprId { get; set; }
		[DataMember]
		public int NPeriods { get; set; }
	}

	/// <summary>
	/// The MB-prefixed settings are non-nullable, so when a payload leaves them out they read as
	/// false and 0 rather than as absent.
	/// </summary>
	[DataContract]
	public class PaymentMethod {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Provider { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public int PaymentType { get; set; }
		[DataMember]
		public string PaymentTypeDescription { get; set; }
		[DataMember]
		public bool MBAllowsHours { get; set; }
		[DataMember]
		public int MBValidityDays { get; set; }
		[DataMember]
		public int MBWayMinutesToAccept { get; set; }
		[DataMember]
		public Boolean IsRecurring { get; set; }
	}

	/// <summary>
	/// MandateType and MandateStatus are raw shorts with no enum behind them, so any value in range
	/// is accepted. From and ExpireDate may each be null.
	/// </summary>
	[DataContract]
	public class RecurringPaymentsResult {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public bool Active { get; set; }
		[DataMember]
		public string PhoneNumber { get; set; }
		[DataMember]
		public string IBAN { get; set; }
		[DataMember]
		public SDDReference SDDReference { get; set; }
		[DataMember]
		public string CenId { get; set; }
		[DataMember]
		public string Alias { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public DateTime? From { get; set; }
		[DataMember]
		public DateTime? ExpireDate { get; set; }
		[DataMember]
		public short MandateType { get; set; }
		[DataMember]
		public string MandateId { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string ProviderOrderID { get; set; }
		[DataMember]
		public short MandateStatus { get; set; }

		[DataMember]
		public Boolean HasRecurringMBWay { get; set; }
	}

	/// <summary>
	/// IsSigned and IsSucceded are independent flags, so a result can report success for an
	/// unsigned document. IndId and InsId are optional.
	/// </summary>
	[DataContract]
	public class ContractResult {
		[DataMember]
		public string DocId { get; set; }
		[DataMember]
		public Guid? IndId { get; set; }
		[DataMember]
		public Guid? InsId { get; set; }
		[DataMember]
		public string FileBase64 { get; set; }
		[DataMember]
		public bool IsSigned { get; set; }
		[DataMember]
		public bool IsSucceded { get; set; }
	}

	/// <summary>
	/// IsMandatory, IsImplicit, IsVisible and Value are independent booleans. Nothing here stops a
	/// mandatory field from holding Value false. Order is an int here, while section and image
	/// Order values are shorts.
	/// </summary>
	[DataContract]
	public class ConsentField {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Definition { get; set; }
		[DataMember]
		public int Order { get; set; }
		[DataMember]
		public bool IsMandatory { get; set; }
		[DataMember]
		public bool IsImplicit { get; set; }
		[DataMember]
		public bool IsVisible { get; set; }
		[DataMember]
		public bool Value { get; set; }
	}

	/// <summary>
	/// Id is nullable, so an address entered without a lookup entry can still be carried.
	/// </summary>
	[DataContract]
	public class PostalCode {
		[DataMember]
		public int? Id { get; set; }
		[DataMember]
		public string Code { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string District { get; set; }
		[DataMember]
		public string Region { get; set; }
		[DataMember]
		public string Locality { get; set; }
	}

	/// <summary>
	/// Extends a postal code with Street. As a derived contract it is written with PostalCode's
	/// members first.
	/// </summary>
	[DataContract]
	public class FullAddress : PostalCode {
		[DataMember]
		public string Street { get; set; }
	}
}
