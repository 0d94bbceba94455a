/*
 * Sequential layout matches a native blob: a byte count, then a pointer to the bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtalor.RSA
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CERT_NAME_BLOB
    {
        public Int32 cbData;
        public IntPtr pbData;
    }
}
