/*
 * Sequential-layout structure naming a key container and its provider, marshalled field by field
 * to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtalor.RSA
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CRYPT_KEY_PROV_INFO
    {
        /// <summary>
        /// LPWStr passes these strings as pointers to null-terminated UTF-16 text.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszContainerName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszProvName;
        public UInt32 dwProvType;
        public UInt32 dwFlags;
        public UInt32 cProvParam;
        public IntPtr rgProvParam;
        public UInt32 dwKeySpec;
    }
}
