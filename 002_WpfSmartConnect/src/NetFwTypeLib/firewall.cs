/*
 * Declares a local copy of the Windows Firewall COM automation types needed to read and change
 * firewall rules. These are the policy object, its rule collection, a single rule, and the action
 * and direction enumerations. A caller reads Rules from an INetFwPolicy2 object to reach the
 * INetFwRules collection. It then fills an INetFwRule through its setters and hands it to Add, or
 * deletes a rule by name with Remove. The TypeIdentifier attributes let the runtime treat these
 * declarations as the same types as any other copy with matching GUIDs and names.
 */
namespace NetFwTypeLib
{
    /// <summary>
    /// The Guid is the interface identity the runtime asks the COM rule object for. Every member is
    /// carried out by the COM object through the runtime (InternalCall), so none of them has a
    /// managed body.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface INetFwRule
    {
        [System.Runtime.InteropServices.DispId(1)]
        string Name { 
            // Strings cross as COM BSTRs in both directions: the getter's return value and the
            // setter's In parameter are both marshaled as BStr, and the setter only passes its
            // value into the rule.
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get; 
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set; }

        [System.Runtime.InteropServices.DispId(2)]
        string Description { 
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get; 
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// Holds the IP protocol number as a plain int rather than an enumeration, for example 6
        /// for TCP or 17 for UDP.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        int Protocol { 
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set; }

        /// <summary>
        /// Ports are text, so a single port such as "80" or a comma-separated list is handed to the
        /// firewall as one string and is not parsed by this code.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        string LocalPorts { 
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get; 
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// Uses NET_FW_RULE_DIRECTION_, whose members start at 1, so
        /// default(NET_FW_RULE_DIRECTION_) is 0 and names neither inbound nor outbound.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        NET_FW_RULE_DIRECTION_ Direction { 
            [System.Runtime.InteropServices.DispId(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(11)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set; }

        /// <summary>
        /// The bool crosses COM as a VARIANT_BOOL, the interop default for members of a COM
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        bool Enabled { 
            [System.Runtime.InteropServices.DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set; }

        [System.Runtime.InteropServices.DispId(15)]
        string Grouping { 
            [System.Runtime.InteropServices.DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get; 
            [System.Runtime.InteropServices.DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set; }

        /// <summary>
        /// Profiles is a bitmask of firewall profile types, the same form that CurrentProfileTypes
        /// reports.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        int Profiles { 
            [System.Runtime.InteropServices.DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set; }

        /// <summary>
        /// NET_FW_ACTION_ numbers its members from 0, so default(NET_FW_ACTION_) is
        /// NET_FW_ACTION_BLOCK.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        NET_FW_ACTION_ Action { 
            [System.Runtime.InteropServices.DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set; }
    }

    /// <summary>
    /// Deriving from IEnumerable lets foreach walk the rules; each item comes back as an object and
    /// must be cast to INetFwRule before its properties can be read.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface INetFwRules : System.Collections.IEnumerable
    {
        /// <summary>
        /// Add takes the rule as a COM interface pointer marshaled In only. Because the signature
        /// is not PreserveSig, a failing HRESULT surfaces as a COMException rather than a return
        /// value.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetFwRule rule);
        /// <summary>
        /// Remove identifies the rule only by its Name, passed as a BSTR; like Add, it reports
        /// failures as exceptions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
    }

    /// <summary>
    /// The members take implicit values: NET_FW_ACTION_BLOCK is 0, NET_FW_ACTION_ALLOW is 1 and
    /// NET_FW_ACTION_MAX is 2. Reordering them would change the numbers sent to COM, and the
    /// TypeIdentifier scope GUID and name tie this enum to the type library's enum.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_ACTION_")]
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK,
        NET_FW_ACTION_ALLOW,
        NET_FW_ACTION_MAX
    }

    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_RULE_DIRECTION_")]
    public enum NET_FW_RULE_DIRECTION_
    {
        /// <summary>
        /// Starting at 1 makes NET_FW_RULE_DIR_OUT equal to 2 and NET_FW_RULE_DIR_MAX equal to 3;
        /// no member has the value 0.
        /// </summary>
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT,
        NET_FW_RULE_DIR_MAX
    }

    /// <summary>
    /// Both members are read-only; rules are changed through the collection returned by Rules, not
    /// through the policy itself.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface INetFwPolicy2
    {
        /// <summary>
        /// Returns the active profile types as an int bitmask, for example 1 | 4 = 5 when the
        /// domain and public profiles are both active.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int CurrentProfileTypes {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; }
        /// <summary>
        /// The collection comes back as a COM interface pointer wrapped in INetFwRules, and calls
        /// to its Add and Remove change the firewall policy itself.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        INetFwRules Rules {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; }
    }
}
