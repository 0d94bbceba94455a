/*
 * Declares COM interfaces and plain enums for device models and for read and access states. The
 * runtime forwards each interface member to a native COM object, which it finds by the interface
 * GUID and the member's dispatch ID. Data crosses that boundary as VARIANT objects and BSTR
 * strings. None of these types holds state or logic of its own.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NBioBSPCOMLib
{
    /// <summary>
    /// ComImport with TypeIdentifier makes this an embedded interop type matched by its GUID, so
    /// the GUID must equal the COM interface's own or casts to it fail.
    /// </summary>
    [ComImport]
    [Guid("580CD79B-5BAF-487A-BE70-C1CFE1EA2ECC")]
    [TypeIdentifier]

    public interface IFPData
    {
        [DispId(1)]
        int ErrorCode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        [DispId(3)]
        int TotalFingerCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }

        /// <summary>
        /// The indexer is published under the name FingerID with dispatch ID 4. C# callers index
        /// the object, and the COM side sees a parameterized property.
        /// </summary>
        [IndexerName("FingerID")]
        [DispId(4)]
        int this[int nIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
        }

        [DispId(5)]
        int SampleNumber
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
        }

        [DispId(8)]
        string TextEncodeFIR
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Both data arguments travel as VARIANTs, and FPData2 is marked optional so callers may
        /// leave it out. The method returns nothing, and ErrorCode is the only status this
        /// interface exposes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void Import(int bInitialize, int nFingerID, int nPurpose, int nSrcFPDataType, int nFPDataSize, [MarshalAs(UnmanagedType.Struct)] object FPData1, [In] [Optional()] [MarshalAs(UnmanagedType.Struct)] object FPData2);

        /// <summary>
        /// SpecialName marks this as the getter of a parameterized property keyed by finger ID and
        /// sample number. C# cannot declare such a property, so callers invoke it as an ordinary
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(17)]
        int get_QualityInfo(int nFingerID, int nSampleNum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void CheckQuality([MarshalAs(UnmanagedType.Struct)] object storedFIR, [MarshalAs(UnmanagedType.Struct)] object auditFIR);

    }

    [ComImport]
    [Guid("48CBE6EB-D40F-4CF8-9BFD-E368225E8E0E")]
    [TypeIdentifier]
    public interface IFPImage
    {
        [DispId(11)]
        object AuditData
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

    }

    /// <summary>
    /// The IEnumerable base and the Item default member let callers walk the COM object with
    /// foreach and index it by default.
    /// </summary>
    [ComImport]
    [Guid("78141587-F586-4541-BC01-D6F7D7224A88")]
    [DefaultMember("Item")]
    [TypeIdentifier]

    public interface INSearch : System.Collections.IEnumerable
    {
        [DispId(1)]
        int ErrorCode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        [DispId(6)]
        int UserID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
        }


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void AddFIR([MarshalAs(UnmanagedType.Struct)] object FIR, int nUserID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void IdentifyUser([MarshalAs(UnmanagedType.Struct)] object storedFIR, int nSecuLevel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void SaveDBToFile([MarshalAs(UnmanagedType.BStr)] string bszFilePath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void LoadDBFromFile([MarshalAs(UnmanagedType.BStr)] string bszFilePath);
    }
}
namespace Shared.AccessControl.Devices.DeviceModels
{
    /// <summary>
    /// Values are explicit, so a stored number keeps its meaning if members are reordered. None, at
    /// 0, is what an unset field holds.
    /// </summary>
    public enum DeviceModel
    {
        None = 0,
        Promag_PCR300M = 1,
        Biomax_2_V1_0 = 2,
        AcronymNet = 3,
        AcronymSerie = 4,
        KomentDisplay = 5,
        SAAT_I800 = 6,
        RFID_Keyboard_Emulation = 7,
        UHF_28 = 8,
        Innux_T1000 = 9,
        Innux_TURNLINE = 10,
        CitizenCardReader = 11
    }

    /// <summary>
    /// With no explicit values, members count from 0 in declaration order, so Started is 0 and the
    /// default. Inserting a member or reordering them changes what stored integers mean.
    /// </summary>
    public enum ReadState
    {
        Started,
        Stoped,
        Pending
    }

    /// <summary>
    /// Numbering is implicit here too: Started is 0 and Stopping is 8, so adding or moving members
    /// shifts every later value.
    /// </summary>
    public enum AccessState
    {
        Started,
        Stoped,
        DBOpen,
        GetMaster,
        GetDevice,
        GetMessages,
        DeviceOpen,
        Running,
        Stopping,
    }
}
