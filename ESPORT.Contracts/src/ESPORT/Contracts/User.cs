/*
 * Declares the data contracts exchanged about a user account. These cover the user record with its
 * card and photo; the user's activities, reservations, services, debts and shopping orders; access
 * movements and subscription counters; payment results; and lookup types such as countries, banks
 * and citizen-card data. Every class is marked DataContract and every property DataMember, so each
 * property is part of the serialized form. Related data is nested rather than referenced: a User
 * holds a UserCard and a UserPhoto, a UserShopping holds carts, payment objects and Users, and
 * UserSubscriptionsInfo holds a sequence of UserAccess rows. UserAccess is the only type with
 * logic, a constructor that fills its fields and derives the weekday text from the date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    /// <summary>
    /// A photo travels both as the string Image and as raw Bytes, and the two are separate members.
    /// Id is nullable, so a photo can be serialized without one.
    /// </summary>
    [DataContract]
    public class UserPhoto
    {
        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public byte[] Bytes { get; set; }
    }

    /// <summary>
    /// Reports only a success flag. Unlike Result, it carries no error text.
    /// </summary>
    [DataContract]
    public class UserSendMail
    {
        [DataMember]
        public bool Success { get; set; }
    }

    /// <summary>
    /// Flat profile record. Most value-type members are nullable, so an unknown value serializes as
    /// null instead of a default such as 0 or false.
    /// </summary>
    [DataContract]
    public class User
    {
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// UserId is a string and separate from the Guid Id above. Both are serialized, and nothing
        /// in this type ties one to the other.
        /// </summary>
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public bool? IsFamilyHead { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FirstAndLastName { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string ZipCode { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string Gender { get; set; }

        [DataMember]
        public int? SegId { get; set; }

        [DataMember]
        public string SegmentDescription { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string VAT { get; set; }

        [DataMember]
        public string IBAN { get; set; }

        [DataMember]
        public string Profile { get; set; }

        /// <summary>
        /// UlSaldo is a nullable decimal, so null and 0 stay distinguishable for the receiver.
        /// </summary>
        [DataMember]
        public decimal? UlSaldo { get; set; }

        /// <summary>
        /// HasIndUser is one of the few non-nullable members, so an instance that never sets it is
        /// sent as false.
        /// </summary>
        [DataMember]
        public bool HasIndUser { get; set; }

        [DataMember]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Card and Image are nested contracts serialized as sub-objects. They are null unless
        /// something assigns them.
        /// </summary>
        [DataMember]
        public UserCard Card { get; set; }

        [DataMember]
        public UserPhoto Image { get; set; }

        [DataMember]
        public DateTime? Since { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public string CenterTitle { get; set; }

        [DataMember]
        public DateTime? Timestamp { get; set; }

        [DataMember]
        public DateTime? LastPasswordChangedDate { get; set; }

        [DataMember]
        public Guid? VisitorParent { get; set; }

        [DataMember]
        public int? NumberOfRecords { get; set; }

        [DataMember]
        public int? VisitorPlugin { get; set; }

        [DataMember]
        public string PartnerLetter { get; set; }

        [DataMember]
        public int? PartnerNumber { get; set; }

        [DataMember]
        public bool? NewProspect { get; set; }

        [DataMember]
        public int? State { get; set; }
    }

    /// <summary>
    /// The card holds a main barcode and image pair and a separate companion pair in the same
    /// record. Id and Number are nullable ints, while Letter and Key are strings.
    /// </summary>
    [DataContract]
    public class UserCard
    {
        [DataMember]
        public int? Id { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public int? Number { get; set; }

        [DataMember]
        public string Letter { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Barcode { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public string BarcodeCompanion { get; set; }

        [DataMember]
        public string ImageCompanion { get; set; }
    }

    /// <summary>
    /// Carries both the nested Project and Tax objects and their names as plain strings
    /// (ProjectName, TaxName). These members are serialized independently, and this type does
    /// nothing to keep a name in step with its object.
    /// </summary>
    [DataContract]
    public class UserActivities
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Project Project { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public Tax Tax { get; set; }

        [DataMember]
        public List<Schedule> Schedules { get; set; }

        [DataMember]
        public string TaxName { get; set; }

        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public DateTime? ToDate { get; set; }

        [DataMember]
        public DateTime? PaidUntil { get; set; }

        [DataMember]
        public DateTime? CancelDate { get; set; }

        /// <summary>
        /// CancelDateStr is its own string member. Nothing here formats it from CancelDate, so the
        /// two can differ.
        /// </summary>
        [DataMember]
        public string CancelDateStr { get; set; }

        /// <summary>
        /// PaymentState is a non-nullable int, so an unset state is sent as 0.
        /// </summary>
        [DataMember]
        public int PaymentState { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public decimal? FreeUseMinimumValue { get; set; }

        [DataMember]
        public decimal? FreeUseIncrement { get; set; }

        [DataMember]
        public int? PackageId { get; set; }

        [DataMember]
        public string PackageTitle { get; set; }

        [DataMember]
        public string PackageSubtitle { get; set; }

        [DataMember]
        public string PackageText { get; set; }

        [DataMember]
        public string PackagePopup { get; set; }

        [DataMember]
        public string PackageExclusionGroup { get; set; }

        /// <summary>
        /// PackageSwitchStatus and PackageSwitchLevel are non-nullable shorts and default to 0. The
        /// date and group that go with them are nullable or reference types.
        /// </summary>
        [DataMember]
        public short PackageSwitchStatus { get; set; }

        [DataMember]
        public DateTime? PackageSwitchDate { get; set; }

        [DataMember]
        public short PackageSwitchLevel { get; set; }

        [DataMember]
        public string PackageSwitchGroup { get; set; }

        [DataMember]
        public bool NotAllowedToCancel { get; set; }

        [DataMember]
        public bool IsWaitingList { get; set; }

        [DataMember]
        public decimal? Price { get; set; }

        [DataMember]
        public bool? Status { get; set; }

        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public Guid? PrpId { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public Guid? CprId { get; set; }

        [DataMember]
        public Guid? HomId { get; set; }

        /// <summary>
        /// HomIdOld sits beside HomId as a second nullable Guid. Both are carried as given.
        /// </summary>
        [DataMember]
        public Guid? HomIdOld { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public int? DesId { get; set; }

        [DataMember]
        public int? Order { get; set; }

        /// <summary>
        /// Position is a non-nullable int that defaults to 0, while Order above is nullable. Only
        /// Order can express "no value".
        /// </summary>
        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public string Obs { get; set; }

        [DataMember]
        public short? Situation { get; set; }

        [DataMember]
        public DateTime? DtInserted { get; set; }

        [DataMember]
        public DateTime? DtModified { get; set; }
    }

    /// <summary>
    /// Shaped like UserActivities but narrower. It has a single Date instead of a from/to range,
    /// adds a nested Facility, and lists its schedules as ScheduleDetail instead of Schedule.
    /// </summary>
    [DataContract]
    public class UserReservations
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Project Project { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public Tax Tax { get; set; }

        [DataMember]
        public Facility Facility { get; set; }

        [DataMember]
        public List<ScheduleDetail> Schedules { get; set; }

        [DataMember]
        public string TaxName { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public int PaymentState { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public decimal? FreeUseMinimumValue { get; set; }

        [DataMember]
        public decimal? FreeUseIncrement { get; set; }

        /// <summary>
        /// IsEvaluation is non-nullable and defaults to false.
        /// </summary>
        [DataMember]
        public bool IsEvaluation { get; set; }
    }

    /// <summary>
    /// Mirrors UserReservations, except the provider is a plain Professional string instead of a
    /// nested Facility. There is also no evaluation flag.
    /// </summary>
    [DataContract]
    public class UserServices
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Project Project { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public Tax Tax { get; set; }

        [DataMember]
        public string Professional { get; set; }

        [DataMember]
        public List<ScheduleDetail> Schedules { get; set; }

        [DataMember]
        public string TaxName { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public int PaymentState { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public decimal? FreeUseMinimumValue { get; set; }

        [DataMember]
        public decimal? FreeUseIncrement { get; set; }
    }

    /// <summary>
    /// A debt line. ParentID is a nullable Guid and HierarchyLevel a short defaulting to 0.
    /// BillValue is a non-nullable decimal, so it is always present, while Quantity is a double
    /// rather than a decimal.
    /// </summary>
    [DataContract]
    public class UserDebts
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public short HierarchyLevel { get; set; }

        [DataMember]
        public bool Bill { get; set; }

        [DataMember]
        public Guid? ParentID { get; set; }

        [DataMember]
        public DateTime? Until { get; set; }

        [DataMember]
        public string ShortDescription { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal BillValue { get; set; }

        [DataMember]
        public bool StillPayable { get; set; }

        [DataMember]
        public Tax Tax { get; set; }

        [DataMember]
        public Guid EnrollmentId { get; set; }

        [DataMember]
        public int? PackageId { get; set; }

        [DataMember]
        public double? Quantity { get; set; }

        [DataMember]
        public decimal? UnitaryDiscount { get; set; }

        /// <summary>
        /// Declared as IEnumerable, so any sequence can be assigned. It is enumerated only when the
        /// object is serialized, so a lazy query assigned here runs at that moment.
        /// </summary>
        [DataMember]
        public IEnumerable<QuantityDiscount> QuantityDiscounts { get; set; }
    }

    /// <summary>
    /// Pairs a count of periods with a percentage. Nothing in this type applies the percentage to
    /// any amount.
    /// </summary>
    [DataContract]
    public class QuantityDiscount
    {
        [DataMember]
        public int NumberOfPeriods { get; set; }

        [DataMember]
        public decimal Percent { get; set; }
    }

    /// <summary>
    /// Order record. Its Id is an int, unlike the Guid ids of most other types here. Cart and
    /// ShoppingCart share the ShoppingCart type, and User and Individual share the User type. Each
    /// is a separate data member under its own name.
    /// </summary>
    [DataContract]
    public class UserShopping
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Invoice is a list of strings rather than Document objects, and it sits alongside the
        /// separate Documents list.
        /// </summary>
        [DataMember]
        public List<string> Invoice { get; set; }

        [DataMember]
        public ShoppingCart Cart { get; set; }

        [DataMember]
        public PaymentType PaymentType { get; set; }

        [DataMember]
        public MBReference MBReference { get; set; }

        [DataMember]
        public MBWay MBWay { get; set; }

        [DataMember]
        public Visa3DSecure Visa3DSecure { get; set; }

        [DataMember]
        public List<PaymentMethod> UpdatePaymentMethods { get; set; }

        [DataMember]
        public List<Document> Documents { get; set; }

        [DataMember]
        public Guid? OperatorId { get; set; }

        [DataMember]
        public User User { get; set; }

        [DataMember]
        public Payment Payment { get; set; }

        [DataMember]
        public string Details { get; set; }

        [DataMember]
        public User Individual { get; set; }

        [DataMember]
        public ShoppingCart ShoppingCart { get; set; }
    }

    /// <summary>
    /// The four weekly class counters are non-nullable ints, so a missing count serializes as 0.
    /// HasUL defaults to false.
    /// </summary>
    [DataContract]
    public class UserSubscriptionsInfo
    {
        /// <summary>
        /// Typed as IEnumerable, so the sequence of UserAccess rows is enumerated when serialized.
        /// </summary>
        [DataMember]
        public IEnumerable<UserAccess> UserAccesses { get; set; }

        [DataMember]
        public int NScheduleClassesCurrentWeek { get; set; }

        [DataMember]
        public int NGroupClassesCurrentWeek { get; set; }

        [DataMember]
        public int NScheduleClassesPastWeek { get; set; }

        [DataMember]
        public int NGroupClassesPastWeek { get; set; }

        [DataMember]
        public bool HasUL { get; set; }
    }

    /// <summary>
    /// Access or consumption movement. It is filled either through its properties or in one step
    /// through the full constructor.
    /// </summary>
    [DataContract]
    public class UserAccess
    {
        /// <summary>
        /// Declaring the full constructor removes the implicit parameterless one. This explicit
        /// empty constructor keeps object initializers and serializers that need a parameterless
        /// constructor working.
        /// </summary>
        public UserAccess() { }

        /// <summary>
        /// One movement as UserAccesses reads it: the project name is the description, the
        /// session and UL consumptions are Value and ULValue.
        /// </summary>
        public UserAccess(Guid id, DateTime? date, int? duration, string accessMessage, string description, Guid? projectId, string image,
            decimal? value, decimal? ulValue, string direction, string group, bool isUL, UserAccessTypes type, bool status)
        {
            Id = id;
            Date = date;
            // Derived once, at construction. DayOfWeek.ToString() yields the English enum name, so
            // a date falling on a Monday gives "Monday". A null date short-circuits through ?. and
            // leaves WeekDayString null. Setting Date later does not update this string.
            WeekDayString = date?.DayOfWeek.ToString();
            Duration = duration;
            AccessMessage = accessMessage;
            Description = description;
            Image = image;
            Value = value;
            ULValue = ulValue;
            Direction = direction;
            Group = group;
            IsUL = isUL;
            // Type is the UserAccessTypes enum. It is stored as given, independent of the IsUL
            // flag set just above.
            Type = type;
            Status = status;
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        /// <summary>
        /// The public setter means a deserialized instance or an object initializer keeps whatever
        /// string it receives, even if that string does not match Date.
        /// </summary>
        [DataMember]
        public string WeekDayString { get; set; }

        /// <summary>
        /// Value and ULValue are separate nullable amounts. IsUL below is stored on its own and is
        /// not computed from whether ULValue has a value.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public decimal? ULValue { get; set; }

        [DataMember]
        public bool IsUL { get; set; }

        [DataMember]
        public int? Duration { get; set; }

        [DataMember]
        public UserAccessTypes Type { get; set; }

        [DataMember]
        public string Direction { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public bool Status { get; set; }

        [DataMember]
        public string AccessMessage { get; set; }
    }

    [DataContract]
    public class PaymentType
    {
        [DataMember]
        public int? Id { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// Payment outcome record. Status and Value are non-nullable, so they default to 0 when unset.
    /// ExpirationDate (a nullable DateTime) and ExpiredDate (a string) are independent members.
    /// </summary>
    [DataContract]
    public class Payment
    {
        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string CurrencySymbol { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public string Entity { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public string CheckoutId { get; set; }

        [DataMember]
        public string FormContext { get; set; }

        [DataMember]
        public string CheckoutScriptUrl { get; set; }

        [DataMember]
        public string CheckoutUrl { get; set; }

        /// <summary>
        /// ShoppingCartId is a non-nullable int, so a payment without a cart still serializes it as
        /// 0.
        /// </summary>
        [DataMember]
        public int ShoppingCartId { get; set; }

        [DataMember]
        public string Provider { get; set; }

        [DataMember]
        public Document Document { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool HasItems { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string System { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public string ExpiredDate { get; set; }

        [DataMember]
        public string Response { get; set; }
    }

    /// <summary>
    /// Inherits every Payment member. Because Payment is itself a DataContract, the base members
    /// are serialized together with the direct-debit state, date, balance and item sequences added
    /// here.
    /// </summary>
    [DataContract]
    public class MobilePayment : Payment
    {
        [DataMember]
        public DDState DDState { get; set; }

        [DataMember]
        public DateTime? DDDate { get; set; }

        [DataMember]
        public decimal? Saldo { get; set; }

        [DataMember]
        public IEnumerable<MobileInvoice> ExtractDocuments { get; set; }

        /// <summary>
        /// Both sequences are IEnumerable and are enumerated when written out. PayableItens is used
        /// as it stands.
        /// </summary>
        [DataMember]
        public IEnumerable<PaymentItem> PayableItens { get; set; }
    }

    /// <summary>
    /// DebtDate is a non-nullable DateTime, so an unset value serializes as DateTime.MinValue
    /// rather than null. IsPayable defaults to false.
    /// </summary>
    [DataContract]
    public class PaymentItem
    {
        [DataMember]
        public Guid InsId { get; set; }

        [DataMember]
        public string InsDescription { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public DateTime DebtDate { get; set; }

        [DataMember]
        public bool IsPayable { get; set; }
    }

    /// <summary>
    /// Holds the same state and date pair that MobilePayment exposes as DDState and DDDate. Here
    /// the items come as a concrete List instead of an IEnumerable.
    /// </summary>
    [DataContract]
    public class SDDPaymentState
    {
        [DataMember]
        public DDState State { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public List<PaymentItem> PaymentItems { get; set; }
    }

    /// <summary>
    /// Generic outcome. ErrorMessage is null unless it is assigned, and Success defaults to false.
    /// </summary>
    [DataContract]
    public class Result
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Id and Alpha3 are separate string codes. This type neither validates nor converts between
    /// them.
    /// </summary>
    [DataContract]
    public class Country
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Alpha3 { get; set; }
    }

    [DataContract]
    public class Bank
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SWIFT { get; set; }
    }

    /// <summary>
    /// MimeType and Bytes are independent members, and nothing here checks that they agree.
    /// </summary>
    [DataContract]
    public class SectionImage
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string MimeType { get; set; }

        [DataMember]
        public byte[] Bytes { get; set; }
    }

    /// <summary>
    /// The expiration date is carried as a string, so no date parsing or validation happens in this
    /// type.
    /// </summary>
    [DataContract]
    public class CitizenCardCertificate
    {
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string ExpirationDateString { get; set; }

        [DataMember]
        public string KeyAlgorithm { get; set; }

        [DataMember]
        public string PublicKey { get; set; }
    }

    /// <summary>
    /// FullAddress is a separate member and is not assembled from the parts here. The postal code
    /// is split across ZipCode1 and ZipCode2 as two strings.
    /// </summary>
    [DataContract]
    public class CitizenCardAddress
    {
        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string StreetType { get; set; }

        [DataMember]
        public string District { get; set; }

        [DataMember]
        public string Building { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Door { get; set; }

        [DataMember]
        public string Parish { get; set; }

        [DataMember]
        public string Locality { get; set; }

        [DataMember]
        public string Floor { get; set; }

        [DataMember]
        public string Side { get; set; }

        [DataMember]
        public string ZipCode1 { get; set; }

        [DataMember]
        public string ZipCode2 { get; set; }

        [DataMember]
        public string FullAddress { get; set; }
    }
}
