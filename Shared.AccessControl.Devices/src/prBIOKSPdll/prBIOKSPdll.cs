/*
 * Declares delegate types for handling a COM component's events, each matched to its COM
 * counterpart by the scope GUID and name in its TypeIdentifierAttribute. Every parameter is passed
 * by reference in both directions, so a handler reads the values sent in and can overwrite them,
 * and the new values are marshalled back. Strings cross as BSTRs, and every signature begins with
 * the byte identifiers uiAppId and uiNodeId.
 */
namespace prBIOKSPdll {
    /// <summary>
    /// After the two identifiers it carries a UART number byte and two BSTR strings, Ins and Data,
    /// and a handler can replace any of them.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("48ef71db-6239-4696-9b72-469612bcb62e", "prBIOKSPdll.__BIOKSPdll_AnsInputUARTEventHandler")]
    public delegate void __BIOKSPdll_AnsInputUARTEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiAppId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiNodeId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte NumUART,  [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref System.String Ins,  [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref System.String Data);
    /// <summary>
    /// This is the smallest signature, holding only the two identifier bytes, both still passed by
    /// reference.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("48ef71db-6239-4696-9b72-469612bcb62e", "prBIOKSPdll.__BIOKSPdll_AnsSwitchRelayEventHandler")]
    public delegate void __BIOKSPdll_AnsSwitchRelayEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiAppId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiNodeId);
    /// <summary>
    /// This adds a single BSTR string, Key, after the identifiers.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("48ef71db-6239-4696-9b72-469612bcb62e", "prBIOKSPdll.__BIOKSPdll_OnKeyEventHandler")]
    public delegate void __BIOKSPdll_OnKeyEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiAppId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiNodeId,  [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref System.String Key);
    /// <summary>
    /// This one carries only bytes: the two identifiers, a relay number and a status value.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("48ef71db-6239-4696-9b72-469612bcb62e", "prBIOKSPdll.__BIOKSPdll_OnStatusRelayEventHandler")]
    public delegate void __BIOKSPdll_OnStatusRelayEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiAppId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiNodeId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte NumRelay, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte Status);
    /// <summary>
    /// This has the same shape as the key handler, with one BSTR string, Track, after the
    /// identifiers. Its scope GUID matches the other delegates, so all five resolve within one
    /// equivalence scope.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("48ef71db-6239-4696-9b72-469612bcb62e", "prBIOKSPdll.__BIOKSPdll_OnTrackEventHandler")]
    public delegate void __BIOKSPdll_OnTrackEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiAppId, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref System.Byte uiNodeId,   [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref System.String Track);
}
