/*
 * Declares the managed view of a COM control so .NET code can drive it and receive its events.
 * _DIOBCtrl lists the commands as dispatch members keyed by DispId, _DIOBCtrlEvents lists the
 * callbacks the control raises, each delegate mirrors one callback's parameter list, and
 * IOBCtrlClass is the creatable class whose extern methods repeat the same commands with the same
 * DispIds. A managed call on IOBCtrlClass goes through the runtime into the COM object, and the
 * control's callbacks come back through the source interface named on the class. Every command
 * except CloseCom and AboutBox, and every event except ComOpen and ComClosed, takes an address
 * string as its first argument. Strings cross as BSTR, flags as VARIANT_BOOL and template objects
 * as VARIANT.
 */
namespace IOBCTRLLib {
    using System.Runtime.InteropServices;
    using System;
    
    /// <summary>
    /// _DIOBCtrl Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4112)))]
    [System.Runtime.InteropServices.GuidAttribute("9C6E19BE-8CF1-4EF6-9542-B83CB9ED68DC")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _DIOBCtrl {
        
        /// <summary>
        /// InterfaceType 2 makes _DIOBCtrl a dispatch-only interface. The runtime does not call
        /// through a vtable; it invokes each member by the number in its DispId attribute. Member
        /// order here is therefore free, but each DispId must match the control's. CloseCom is
        /// DispId 1 and takes no arguments at all, so it names no address.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CloseCom();
        
        /// <summary>
        /// The address goes across as a BSTR and nType as a 16-bit short. An int variable cannot be
        /// passed without an explicit cast, for example (short)code, because C# has no implicit
        /// int-to-short conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nType);
        
        /// <summary>
        /// The short result is passed back unchanged from the control's reply. Nothing here maps it
        /// to named states, so callers interpret the number by the control's own rules.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short GetState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// Both the return value and bOnOff are marshaled as VARIANT_BOOL, where true travels as -1
        /// and false as 0. The runtime converts in both directions, so managed code sees ordinary
        /// bool values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Switch([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bOnOff);
        
        /// <summary>
        /// Five short parameters follow the address in a fixed order, and dispatch passes arguments
        /// by position. Swapping nX and nY, or nLength and nMaxChar, would still compile and would
        /// reach the control with the values in the wrong slots. C# named arguments at the call
        /// site guard against this.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool StartEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nX, short nY, short nLength, short nMaxChar, short nConfig);
        
        /// <summary>
        /// Returns nothing. Unlike WriteText or Setup, it gives the caller no result to check.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearScreen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// Same shape as GetState, one address in and a short out, but reached by DispId 7.
        /// Exchanging the two DispIds would silently invoke the other member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short RefreshScreen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// The address and szText are both BSTR strings placed side by side, so passing them in
        /// swapped order compiles without complaint. bBlink and bReverse each travel as
        /// VARIANT_BOOL after the two shorts.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool WriteText([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szText, short nX, short nY, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bBlink, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bReverse);
        
        /// <summary>
        /// nPort is a short, so values above 32767 wrap when cast. For example, (short)40000
        /// becomes 40000 - 65536 = -25536, and that negative number is what the control receives.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short OpenCom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nPort);
        
        /// <summary>
        /// Three VARIANT_BOOL flags and then a short follow the address. Because the three flags
        /// share a type, only their position tells bKeyboard, bReader and bCleanEdit apart at the
        /// call site.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Setup([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bKeyboard, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bReader, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bCleanEdit, short nGraphMode);
        
        /// <summary>
        /// DispId 11. It has the same signature as GetState and RefreshScreen: one address in and a
        /// short chosen by the control out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short ReadIO([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// Takes only the address, so unlike the argument-less CloseCom it names one target. It
        /// returns nothing to check.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CloseBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// vTemplate is typed object and marshaled with UnmanagedType.Struct, which sends it as a
        /// VARIANT. The runtime picks the VARIANT type from the object's runtime type; a byte[]
        /// becomes a SAFEARRAY of bytes, for example. The bRAM flag precedes it as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short SendTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bRAM, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vTemplate);

        /// <summary>
        /// Takes the same bRAM flag as SendTemplate but no template. The bool result is converted
        /// back from VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool DeleteTemplates([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bRAM);
        
        /// <summary>
        /// There is no bRAM flag here, unlike SendTemplate. vTemplate again travels as a VARIANT,
        /// and the short result comes back unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short VerifyTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vTemplate);
        
        /// <summary>
        /// nUserID is a 32-bit int, unlike the short parameters elsewhere. An ID such as 40000
        /// therefore passes intact here, although the same value would not fit a short. The Bio
        /// event also reports user IDs as int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short Enroll([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, int nUserID);
        
        /// <summary>
        /// vTemplate is a by-value VARIANT argument, built from the object the caller passes. The
        /// bool result is marshaled back from VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool GetNewTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vTemplate);
        
        /// <summary>
        /// DispId 18, the highest positive DispId in the interface. It takes one address and
        /// returns a short unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short GetNumberTemplates([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// DispId -552 is the standard dispatch ID that ActiveX controls reserve for showing an
        /// about box. It takes no address and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AboutBox();
    }
    
    /// <summary>
    /// _DIOBCtrlEvents Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [System.Runtime.InteropServices.GuidAttribute("B1AC7C81-C374-4425-924A-44715D4AF941")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _DIOBCtrlEvents {
        
        /// <summary>
        /// Like _DIOBCtrl, _DIOBCtrlEvents is dispatch-only, so the control fires each event by
        /// calling Invoke on the sink with these DispIds. The parameter order and types here must
        /// match what the control sends. Keyboard delivers the address and the key as two BSTRs,
        /// matching _DIOBCtrlEvents_KeyboardEventHandler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Keyboard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szKey);
        
        /// <summary>
        /// Adds a short nReader after the value string. _DIOBCtrlEvents_ReaderEventHandler keeps
        /// the same three parameters in the same order and with the same marshaling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Reader([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szValue, short nReader);
        
        /// <summary>
        /// Carries an address and a value string, the same two-BSTR shape as Keyboard. It
        /// corresponds to _DIOBCtrlEvents_EditEventHandler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Edit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szValue);
        
        /// <summary>
        /// ComOpen and ComClosed are the only events with no parameters, so their handlers receive
        /// no address. They correspond to the two parameterless delegates.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ComOpen();
        
        /// <summary>
        /// DispId 5. It mirrors ComOpen with the same empty signature, so wiring the two correctly
        /// depends on the DispId alone.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ComClosed();
        
        /// <summary>
        /// BoardClosed and BoardOpen each carry only the address. BoardClosed has DispId 6 and
        /// BoardOpen has DispId 7, so wiring must follow the numbers, not the order the names
        /// suggest.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BoardClosed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// DispId 7. It has the same single-address shape as BoardClosed and matches
        /// _DIOBCtrlEvents_BoardOpenEventHandler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BoardOpen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// nUserID arrives as a 32-bit int, the same type Enroll takes. IDs passed to Enroll and
        /// IDs reported here share the same int range.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Bio([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, int nUserID);
        
        /// <summary>
        /// Reports two shorts, nStep and nQuality, after the address. The code states no range for
        /// either value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BioNew([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nStep, short nQuality);
        
        /// <summary>
        /// bMatch arrives as VARIANT_BOOL and is converted to a managed bool before the handler
        /// runs. DispId 10 is the highest in this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BioVerify([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bMatch);
    }
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_KeyboardEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szKey);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_ReaderEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szValue, short nReader);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_EditEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szValue);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_ComOpenEventHandler();
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_ComClosedEventHandler();
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_BoardClosedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_BoardOpenEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_BioEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, int nUserID);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_BioNewEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nStep, short nQuality);
    
    /// <summary>
    /// Delegate that defines the signatures of the methods that will 
    /// handle the events as defined in interface _DIOBCtrlEvents
    /// </summary>
    [ComVisible(false)]
    public delegate void _DIOBCtrlEvents_BioVerifyEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bMatch);
    
    /// <summary>
    /// IOBCtrlClass Class
    /// </summary>
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("IOBCTRLLib._DIOBCtrlEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("26D6FAA0-34E3-4623-8386-4C286E7E1B4D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(34)))]
    public partial class IOBCtrlClass : _DIOBCtrl, IOBCTRLLib.IOBCtrl, IOBCTRLLib._DIOBCtrlEvents_Event {
        
        /// <summary>
        /// ComImport with a Guid lets new IOBCtrlClass() create the COM object registered under
        /// that class ID. The ComSourceInterfaces string names _DIOBCtrlEvents by full type name,
        /// with a double null ending the list, which tells the runtime which interface the control
        /// fires events on. Each method is virtual extern with no body, so the runtime supplies the
        /// call into the COM object. CloseCom keeps DispId 1, the same as in _DIOBCtrl.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CloseCom();
        
        /// <summary>
        /// Keeps DispId 2 and the same parameter marshaling as the interface declaration. The two
        /// must be changed together, or the class and the interface would describe different calls.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Beep([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nType);
        
        /// <summary>
        /// Declared as extern, so no managed code runs here. The short comes straight from the COM
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short GetState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// Repeats the VARIANT_BOOL attributes on both the return value and bOnOff. Leaving them
        /// off the class would change how the bool crosses the boundary.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool Switch([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bOnOff);
        
        /// <summary>
        /// Same five shorts in the same order as in _DIOBCtrl. A reordering here without the same
        /// change in the interface would break the match between the two declarations.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool StartEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nX, short nY, short nLength, short nMaxChar, short nConfig);
        
        /// <summary>
        /// DispId 6. It takes the address and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearScreen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// DispId 7. One address in, a short out, as in the interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short RefreshScreen([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// The two BSTR strings and two VARIANT_BOOL flags are marshaled exactly as in _DIOBCtrl,
        /// and so is the bool result.
        /// </summary>
        [System.Runtime.InteropServices.DispId(8)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool WriteText([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szText, short nX, short nY, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bBlink, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bReverse);
        
        /// <summary>
        /// The same short-typed nPort as in the interface, with the same wrapping of values above
        /// 32767 when cast.
        /// </summary>
        [System.Runtime.InteropServices.DispId(9)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short OpenCom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, short nPort);
        
        /// <summary>
        /// Three VARIANT_BOOL flags and a short in the same order as in the interface, with a
        /// VARIANT_BOOL result.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool Setup([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bKeyboard, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bReader, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bCleanEdit, short nGraphMode);
        
        /// <summary>
        /// DispId 11. It returns the control's short unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short ReadIO([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// DispId 12. It closes on one named address, unlike the argument-less CloseCom at DispId
        /// 1.
        /// </summary>
        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CloseBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// vTemplate keeps UnmanagedType.Struct, so the object still travels as a VARIANT when
        /// called through the class.
        /// </summary>
        [System.Runtime.InteropServices.DispId(13)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short SendTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bRAM, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vTemplate);
        
        /// <summary>
        /// The bRAM flag and the result are both VARIANT_BOOL, as in the interface declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool DeleteTemplates([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bRAM);
        
        /// <summary>
        /// The same VARIANT marshaling of vTemplate as SendTemplate, with no bRAM flag.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short VerifyTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vTemplate);
        
        /// <summary>
        /// Keeps nUserID as a 32-bit int, matching the interface and the Bio event.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short Enroll([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, int nUserID);
        
        /// <summary>
        /// vTemplate is a by-value VARIANT argument here too, and the result is a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispId(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool GetNewTemplate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vTemplate);
        
        /// <summary>
        /// DispId 18. It takes one address and returns a short unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern short GetNumberTemplates([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szIPAddress);
        
        /// <summary>
        /// Keeps the reserved about-box DispId -552 from the interface. It takes no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-552)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }
}
