/*
 * Loads the native FreeImage library from a folder chosen by process bitness under the given
 * application root, so the module is already loaded into the process. LoadNativeAssemblies picks
 * lib\x64\ or lib\x86\ and passes the folder to LoadNativeAssembly, which calls Win32 LoadLibrary
 * and throws if the load fails.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Shared.Utils.Utilities
{
    public class FreeImageLoader
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string libname);

        public static void LoadNativeAssemblies(string rootApplicationPath)
        {
            var nativeBinaryPath = Environment.Is64BitProcess
                            ? Path.Combine(rootApplicationPath, @"lib\x64\")
                            : Path.Combine(rootApplicationPath, @"lib\x86\");
            LoadNativeAssembly(nativeBinaryPath, "FreeImage.dll");
        }

        private static void LoadNativeAssembly(string nativeBinaryPath, string assemblyName)
        {
            var ptrLibrary = LoadLibrary(Path.Combine(nativeBinaryPath, assemblyName));
            if (ptrLibrary == IntPtr.Zero)
            {
                // SetLastError = true on the import is what lets GetLastWin32Error return the
                // Win32 code left by the failed LoadLibrary call.
                throw new Exception(string.Format("Error loading {0} (ErrorCode: {1}), path {2}", assemblyName, Marshal.GetLastWin32Error(), nativeBinaryPath));
            }
        }
    }
}
