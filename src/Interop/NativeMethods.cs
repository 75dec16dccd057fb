/*
 * Declares Win32 COM entry points for showing an object's property pages and for turning a
 * display-name string into a moniker.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Cameras.Interop {
    internal static class NativeMethods {
        /// <summary>
        /// Returns an HRESULT; objects is passed by reference as the single element counted by
        /// objectCount, and pageClassIds points to pageCount CLSIDs.
        /// </summary>
        [DllImport("oleaut32.dll", EntryPoint = "OleCreatePropertyFrame")]
        internal static extern int OleCreatePropertyFrame(IntPtr ownerWindow, int x, int y, [MarshalAs(UnmanagedType.LPWStr)] string caption, int objectCount, [MarshalAs(UnmanagedType.Interface)] ref object objects, int pageCount, IntPtr pageClassIds, int localeId, int reserved, IntPtr reservedPointer);

        /// <summary>
        /// Creates the bind context that MkParseDisplayName needs, so it is called first.
        /// </summary>
        [DllImport("ole32.dll", EntryPoint = "CreateBindCtx")]
        internal static extern int CreateBindCtx(int reserved, out IBindCtx bindContext);

        /// <summary>
        /// charsEaten reports how much of displayName was parsed; a nonzero HRESULT means moniker
        /// was not produced.
        /// </summary>
        [DllImport("ole32.dll", EntryPoint = "MkParseDisplayName", CharSet = CharSet.Unicode)]
        internal static extern int MkParseDisplayName(IBindCtx bindContext, string displayName, ref int charsEaten, out IMoniker moniker);
    }
}
