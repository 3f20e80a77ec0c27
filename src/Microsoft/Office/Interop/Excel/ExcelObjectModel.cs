/*
 * Declares the Excel worksheet and workbook COM interfaces this program calls. Because of
 * ComImport and runtime InternalCall members, no managed bodies exist, and each call goes through
 * the runtime's COM interop to the live Excel object. Strings are marshaled as BSTRs, optional
 * objects as VARIANTs, and results as interface pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The Excel worksheet interface, with the members this program calls. The Guid must match Excel's
    /// interface ID, and each DispId must match its Excel member, or late-bound calls reach the
    /// wrong member.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000208D8-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.ComImport]
	public interface _Worksheet
	{
		[System.Runtime.InteropServices.DispIdAttribute(110)]
		string Name
		{
			// The getter marshals the sheet name back from a COM BSTR, and the setter sends a new
			// name in the same form.
			[System.Runtime.InteropServices.DispIdAttribute(110)]

            [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;

            [param: MarshalAs(UnmanagedType.BStr), In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[DispId(110)]
			set;
        }

        /// <summary>
        /// LCIDConversion(1) makes the runtime insert the locale ID as the second unmanaged
        /// argument, after Index, and the result comes back as an untyped IDispatch object.
        /// </summary>
        [DispId(1060)]
        [LCIDConversion(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ChartObjects([Optional, MarshalAs(UnmanagedType.Struct), In] object Index);

        /// <summary>
        /// LCIDConversion(2) places the locale ID after Destination and Link, and both of those
        /// arguments travel as optional VARIANTs.
        /// </summary>
        [DispId(211)]
        [LCIDConversion(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Paste([Optional, MarshalAs(UnmanagedType.Struct), In] object Destination, [Optional, MarshalAs(UnmanagedType.Struct), In] object Link);
	}

    /// <summary>
    /// In this workbook interface, Charts, Sheets and Worksheets all come back typed as the Sheets
    /// collection interface.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("000208DA-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.ComImport]
	public interface _Workbook
	{
		[DispId(121)]
		Sheets Charts
		{
			[DispId(121), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
			get;
        }

        /// <summary>
        /// LCIDConversion(3) places the locale ID after all three VARIANT arguments of Close.
        /// </summary>
        [DispId(277)]
        [LCIDConversion(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Close([Optional, MarshalAs(UnmanagedType.Struct), In] object SaveChanges, [Optional, MarshalAs(UnmanagedType.Struct), In] object Filename, [Optional, MarshalAs(UnmanagedType.Struct), In] object RouteWorkbook);

        [DispId(442)]
		Names Names
		{
			[DispId(442), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

        [DispId(485)]
        Sheets Sheets
        {
            [DispId(485), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(494)]
        Sheets Worksheets
        {
            [DispId(494), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
	}
}
