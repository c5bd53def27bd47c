/*
 * Declares the Windows Installer automation interfaces needed to query an installer database with
 * SQL. A caller opens the package with Installer.OpenDatabase and creates a View from a SQL query
 * with Database.OpenView. It runs the view with Execute, then calls Fetch repeatedly, reading each
 * returned Record's fields by number until Fetch yields null. Execute has to run before Fetch can
 * return any rows.
 */
namespace WindowsInstaller
{
    /// <summary>
    /// InterfaceIsIDispatch makes every call go through IDispatch by DispId rather than by vtable
    /// slot, so only the DispId values must match the installer's automation object; member order
    /// here does not matter.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("000C1090-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface Installer
    {
        /// <summary>
        /// OpenMode is an object marshaled as a VARIANT (UnmanagedType.Struct), so a boxed integer
        /// open mode, such as 0 for read-only, arrives at the installer as a VARIANT holding that
        /// number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Database OpenDatabase([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string DatabasePath, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object OpenMode);
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("000C109D-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface Database
    {
        /// <summary>
        /// The Sql string is a Windows Installer SQL query, such as a SELECT over one table; the
        /// returned View holds the query but yields no rows until Execute is called on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        View OpenView([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Sql);
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("000C109C-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface View
    {
        /// <summary>
        /// Params defaults to null, which runs the query without a parameter record; a Record is
        /// needed only when the SQL contains ? markers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void Execute([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Record Params = null);
        /// <summary>
        /// Each call returns the next row as a Record and returns null once the results are
        /// exhausted, which is how a read loop knows to stop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Record Fetch();
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("000C1093-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface Record
    {
        /// <summary>
        /// IndexerName names the indexer StringData, so r[1] reaches the automation property
        /// StringData for field 1. Query columns are numbered from 1, and field 0 is not a query
        /// column.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("StringData")]
        [System.Runtime.InteropServices.DispId(1)]
        string this[[System.Runtime.InteropServices.In] int Field] {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// FieldCount has DispId 0, the default member, and gives the number of fields; for a
        /// SELECT of three columns, valid indexes therefore run from 1 to 3.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        int FieldCount { 
            [System.Runtime.InteropServices.DispId(0)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; }
    }
}
