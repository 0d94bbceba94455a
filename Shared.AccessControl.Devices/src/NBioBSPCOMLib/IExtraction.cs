/*
 * COM interface imported by type identifier that exposes one read-only property, FIR, dispatched
 * as DispId 5 and marshalled as a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;

namespace NBioBSPCOMLib
{
	[TypeIdentifier]
	[Guid("FB907640-E03F-4B58-AA0C-2699F3F64445")]
	[ComImport]
	public interface IExtraction
	{
		[DispId(5)]
		object FIR
		{
			[DispId(5)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
	}

}
