/*
 * Declares the Excel save-access enum and the workbook COM interface with its SaveAs call.
 * TypeIdentifier makes the runtime treat both as equivalent to Excel's own types, matched by GUID
 * and full name.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// Values follow Excel's numbering, not declaration order: xlNoChange is 1, xlShared 2,
    /// xlExclusive 3.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        
        xlExclusive = 3,
        
        xlNoChange = 1,
        
        xlShared = 2,
    }

    /// <summary>
    /// Bound to the COM interface by its Guid; with ComImport, the runtime supplies the
    /// implementation.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// Each object argument marshals as a VARIANT, and AccessMode defaults to xlNoChange.
        /// LCIDConversion(12) has the runtime insert a locale ID at zero-based position 12, after
        /// the twelve declared parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [LCIDConversion(12)]
        [DispId(1925)]
        void SaveAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local);
    }
}
