/*
 * Builds a readable Windows edition name from the version data the OS reports. WindowsName fills
 * an OSVERSIONINFOEX through GetVersionEx, retrying with the shorter OSVERSIONINFO size when the
 * extended size is rejected, then branches on platform id, major version and minor version. For NT
 * 5.x the suite mask picks the edition. For NT 6.x the product type picks workstation or server
 * naming, and GetProductInfo supplies an edition code that is matched against the PRODUCT_
 * constants. The struct and size constants mirror the native layout, so field order and sizes must
 * stay in step with what kernel32 writes. Nothing is cached, and each read queries the API again.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeLia.Utility
{
    /// <summary>
    /// 実行されているOSの情報を管理するクラス
    /// </summary>
    public static class OSInfo
    {
        #region Win32API
        /// <summary>
        /// These are the byte sizes placed in dwOSVersionInfoSize. With the ANSI entry point,
        /// szCSDVersion marshals as 128 single-byte chars. The extended layout is therefore five
        /// UInt32 (20) + 128 + three UInt16 (6) + two bytes = 156, and the older layout ends after
        /// szCSDVersion at 20 + 128 = 148.
        /// </summary>
        public const UInt32 OSVERSIONINFOEX_SIZE = 156;
        public const UInt32 OSVERSIONINFO_SIZE = 148;
        /// <summary>
        /// These values are compared against dwPlatformId. WindowsName handles only WIN32_WINDOWS
        /// and WIN32_NT, so Win32s or any other id leaves the name as "Unknown Windows".
        /// </summary>
        public const byte VER_PLATFORM_WIN32s = 0;
        public const byte VER_PLATFORM_WIN32_WINDOWS = 1;
        public const byte VER_PLATFORM_WIN32_NT = 2;
        /// <summary>
        /// These are single-bit flags tested against wSuiteMask with (mask &amp; flag) == flag.
        /// Several bits can be set at once, so the order of the tests in WindowsName decides which
        /// edition wins.
        /// </summary>
        public const UInt16 VER_SUITE_BACKOFFICE = 0x00000004;
        public const UInt16 VER_SUITE_BLADE = 0x00000400;
        public const UInt16 VER_SUITE_COMPUTE_SERVER = 0x00004000;
        public const UInt16 VER_SUITE_DATACENTER = 0x00000080;
        public const UInt16 VER_SUITE_ENTERPRISE = 0x00000002;
        public const UInt16 VER_SUITE_EMBEDDEDNT = 0x00000040;
        public const UInt16 VER_SUITE_PERSONAL = 0x00000200;
        public const UInt16 VER_SUITE_SINGLEUSERTS = 0x00000100;
        public const UInt16 VER_SUITE_SMALLBUSINESS = 0x00000001;
        public const UInt16 VER_SUITE_SMALLBUSINESS_RESTRICTED = 0x00000020;
        public const UInt16 VER_SUITE_STORAGE_SERVER = 0x00002000;
        public const UInt16 VER_SUITE_TERMINAL = 0x00000010;
        public const UInt16 VER_SUITE_WH_SERVER = 0x00008000;
        /// <summary>
        /// These are the values of wProductType. WindowsName separates only VER_NT_WORKSTATION from
        /// everything else, so domain controllers and servers both take the server naming path.
        /// </summary>
        public const byte VER_NT_DOMAIN_CONTROLLER = 0x00000002;
        public const byte VER_NT_SERVER = 0x00000003;
        public const byte VER_NT_WORKSTATION = 0x00000001;

        /// <summary>
        /// These are edition codes written to pdwReturnedProductType by GetProductInfo. WindowsName
        /// maps several of them together, for example an N or Core variant shares the text of its
        /// base edition.
        /// </summary>
        public const UInt32 PRODUCT_UNDEFINED = 0x00000000;
        public const UInt32 PRODUCT_ULTIMATE = 0x00000001;
        public const UInt32 PRODUCT_HOME_BASIC = 0x00000002;
        public const UInt32 PRODUCT_HOME_PREMIUM = 0x00000003;
        public const UInt32 PRODUCT_ENTERPRISE = 0x00000004;
        public const UInt32 PRODUCT_HOME_BASIC_N = 0x00000005;
        public const UInt32 PRODUCT_BUSINESS = 0x00000006;
        public const UInt32 PRODUCT_STANDARD_SERVER = 0x00000007;
        public const UInt32 PRODUCT_DATACENTER_SERVER = 0x00000008;
        public const UInt32 PRODUCT_SMALLBUSINESS_SERVER = 0x00000009;
        public const UInt32 PRODUCT_ENTERPRISE_SERVER = 0x0000000A;
        public const UInt32 PRODUCT_STARTER = 0x0000000B;
        public const UInt32 PRODUCT_DATACENTER_SERVER_CORE = 0x0000000C;
        public const UInt32 PRODUCT_STANDARD_SERVER_CORE = 0x0000000D;
        public const UInt32 PRODUCT_ENTERPRISE_SERVER_CORE = 0x0000000E;
        public const UInt32 PRODUCT_ENTERPRISE_SERVER_IA64 = 0x0000000F;
        public const UInt32 PRODUCT_BUSINESS_N = 0x00000010;
        public const UInt32 PRODUCT_WEB_SERVER = 0x00000011;
        public const UInt32 PRODUCT_CLUSTER_SERVER = 0x00000012;
        public const UInt32 PRODUCT_HOME_SERVER = 0x00000013;
        public const UInt32 PRODUCT_STORAGE_EXPRESS_SERVER = 0x00000014;
        public const UInt32 PRODUCT_STORAGE_STANDARD_SERVER = 0x00000015;
        public const UInt32 PRODUCT_STORAGE_WORKGROUP_SERVER = 0x00000016;
        public const UInt32 PRODUCT_STORAGE_ENTERPRISE_SERVER = 0x00000017;
        public const UInt32 PRODUCT_SERVER_FOR_SMALLBUSINESS = 0x00000018;
        public const UInt32 PRODUCT_SMALLBUSINESS_SERVER_PREMIUM = 0x00000019;
        public const UInt32 PRODUCT_HOME_PREMIUM_N = 0x0000001A;
        public const UInt32 PRODUCT_ENTERPRISE_N = 0x0000001B;
        public const UInt32 PRODUCT_ULTIMATE_N = 0x0000001C;
        public const UInt32 PRODUCT_WEB_SERVER_CORE = 0x0000001D;
        public const UInt32 PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT = 0x0000001E;
        public const UInt32 PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY = 0x0000001F;
        public const UInt32 PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING = 0x00000020;
        public const UInt32 PRODUCT_SMALLBUSINESS_SERVER_PRIME = 0x00000021;
        public const UInt32 PRODUCT_HOME_PREMIUM_SERVER = 0x00000022;
        public const UInt32 PRODUCT_SERVER_FOR_SMALLBUSINESS_V = 0x00000023;
        public const UInt32 PRODUCT_STANDARD_SERVER_V = 0x00000024;
        public const UInt32 PRODUCT_DATACENTER_SERVER_V = 0x00000025;
        public const UInt32 PRODUCT_ENTERPRISE_SERVER_V = 0x00000026;
        public const UInt32 PRODUCT_DATACENTER_SERVER_CORE_V = 0x00000027;
        public const UInt32 PRODUCT_STANDARD_SERVER_CORE_V = 0x00000028;
        public const UInt32 PRODUCT_ENTERPRISE_SERVER_CORE_V = 0x00000029;
        public const UInt32 PRODUCT_HYPERV = 0x0000002A;
        public const UInt32 PRODUCT_STORAGE_EXPRESS_SERVER_CORE = 0x0000002B;
        public const UInt32 PRODUCT_STORAGE_STANDARD_SERVER_CORE = 0x0000002C;
        public const UInt32 PRODUCT_STORAGE_WORKGROUP_SERVER_CORE = 0x0000002D;
        public const UInt32 PRODUCT_STORAGE_ENTERPRISE_SERVER_CORE = 0x0000002E;
        public const UInt32 PRODUCT_STARTER_N = 0x0000002F;
        public const UInt32 PRODUCT_PROFESSIONAL = 0x00000030;
        public const UInt32 PRODUCT_PROFESSIONAL_N = 0x00000031;
        public const UInt32 PRODUCT_SB_SOLUTION_SERVER = 0x00000032;
        public const UInt32 PRODUCT_SERVER_FOR_SB_SOLUTIONS = 0x00000033;
        public const UInt32 PRODUCT_STANDARD_SERVER_SOLUTIONS = 0x00000034;
        public const UInt32 PRODUCT_STANDARD_SERVER_SOLUTIONS_CORE = 0x00000035;
        public const UInt32 PRODUCT_SB_SOLUTION_SERVER_EM = 0x00000036;
        public const UInt32 PRODUCT_SERVER_FOR_SB_SOLUTIONS_EM = 0x00000037;
        public const UInt32 PRODUCT_SOLUTION_EMBEDDEDSERVER = 0x00000038;
        public const UInt32 PRODUCT_SOLUTION_EMBEDDEDSERVER_CORE = 0x00000039;
        public const UInt32 PRODUCT_SMALLBUSINESS_SERVER_PREMIUM_CORE = 0x0000003F;
        public const UInt32 PRODUCT_ESSENTIALBUSINESS_SERVER_MGMT = 0x0000003B;
        public const UInt32 PRODUCT_ESSENTIALBUSINESS_SERVER_ADDL = 0x0000003C;
        public const UInt32 PRODUCT_ESSENTIALBUSINESS_SERVER_MGMTSVC = 0x0000003D;
        public const UInt32 PRODUCT_ESSENTIALBUSINESS_SERVER_ADDLSVC = 0x0000003E;
        public const UInt32 PRODUCT_CLUSTER_SERVER_V = 0x00000040;
        public const UInt32 PRODUCT_EMBEDDED = 0x00000041;
        public const UInt32 PRODUCT_UNLICENSED = 0xABCDABCD; // Unlicensed product

        /// <summary>
        /// Contains information about the current state of Windows NT.
        /// </summary>
        public struct OSVERSIONINFOEX
        {
            /// <summary>
            /// The size of this data structure, in bytes. 
            /// </summary>
            public UInt32 dwOSVersionInfoSize;
            /// <summary>
            /// The major version number of the operating system. 
            /// </summary>
            public UInt32 dwMajorVersion;
            /// <summary>
            /// The minor version number of the operating system. 
            /// </summary>
            public UInt32 dwMinorVersion;
            /// <summary>
            /// The build number of the operating system. 
            /// </summary>
            public UInt32 dwBuildNumber;
            /// <summary>
            /// The operating system platform. This member can be VER_PLATFORM_WIN32_NT 
            /// (2), indicating the Microsoft Windows NT platform. 
            /// </summary>
            public UInt32 dwPlatformId;
            /// <summary>
            /// A variable length string. 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public String szCSDVersion;
            /// <summary>
            /// The major version number of the latest Service Pack 
            /// installed on the system. For example, for Service Pack 3, 
            /// the major version number is 3. 
            /// </summary>
            public UInt16 wServicePackMajor;
            /// <summary>
            /// The minor version number of the latest Service Pack 
            /// installed on the system. For example, for Service Pack 3, 
            /// the minor version number is 0.
            /// </summary>
            public UInt16 wServicePackMinor;
            /// <summary>
            /// A bit mask that identifies the product suites available on 
            /// the system. 
            /// </summary>
            public UInt16 wSuiteMask;
            /// <summary>
            /// Any additional information about the system. 
            /// </summary>
            public byte wProductType;
            /// <summary>
            /// Reserved for future use. 
            /// </summary>
            public byte wReserved;
        }
        #endregion

        /// <summary>
        /// Binds to the ANSI export, and the default ANSI marshaling makes szCSDVersion a 128-byte
        /// buffer, which agrees with OSVERSIONINFOEX_SIZE. The call returns nonzero on success, and
        /// the struct is passed by ref so the native call fills the managed copy.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVersionExA")]
        public static extern int GetVersionEx(ref OSVERSIONINFOEX o);

        /// <summary>
        /// Writes an edition code for the given OS and service-pack version. When it returns false,
        /// WindowsName leaves its name without an edition suffix.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern bool GetProductInfo(
            Int32 dwOSMajorVersion,
            Int32 dwOSMinorVersion,
            Int32 dwSpMajorVersion,
            Int32 dwSpMinorVersion,
            out UInt32 pdwReturnedProductType);

        /// <summary>
        /// Recomputes the name on every read by querying the OS again.
        /// </summary>
        public static string WindowsName
        {
            get
            {
                OSInfo.OSVERSIONINFOEX o = new OSInfo.OSVERSIONINFOEX();
                // The size field tells the native call which layout it was given, so it must be
                // set before the call. The extended size is tried first.
                o.dwOSVersionInfoSize = OSInfo.OSVERSIONINFOEX_SIZE;

                int res = GetVersionEx(ref o);
                // A zero return means the call failed, and here that is taken as the extended size
                // being rejected. The retry uses the 148-byte layout, which leaves service pack,
                // suite mask and product type at zero. If the retry also fails, dwPlatformId stays
                // 0, matches no case, and "Unknown Windows" is returned.
                if (res == 0)
                {
                    o.dwOSVersionInfoSize = OSInfo.OSVERSIONINFO_SIZE;
                    GetVersionEx(ref o);
                }

                // This fallback name is kept whenever no branch below overwrites it, such as for
                // an unhandled major or minor version.
                string os = "Unknown Windows";
                string server;
                // dwPlatformId is UInt32 while the case labels are byte constants. They convert
                // implicitly, so the comparison is numeric.
                switch (o.dwPlatformId)
                {
                    case OSInfo.VER_PLATFORM_WIN32_WINDOWS:
                        // The 9x branch names only major version 4, and the minor version
                        // separates the releases: 4.0 is Windows 95 and 4.10 is Windows 98.
                        if (o.dwMajorVersion == 4)
                        {
                            switch (o.dwMinorVersion)
                            {
                                case 0:
                                    os = "Windows 95";
                                    break;
                                case 10:
                                    // Second Edition is chosen only when the CSD string is exactly
                                    // "A" after its spaces are removed. A value such as " A "
                                    // qualifies, while an empty or any other string yields plain
                                    // Windows 98.
                                    if (o.szCSDVersion.Length > 0 && o.szCSDVersion.Replace(" ", "") == "A")
                                    {
                                        os = "Windows 98 Second Edition";
                                    }
                                    else
                                    {
                                        os = "Windows 98";
                                    }
                                    break;
                                case 90:
                                    os = "Windows Me";
                                    break;
                            }
                        }
                        break;
                    case OSInfo.VER_PLATFORM_WIN32_NT:
                        // The NT branch handles majors 4, 5 and 6, and any other major keeps
                        // "Unknown Windows".
                        if (o.dwMajorVersion == 4)
                        {
                            os = "Windows NT 4.0";
                        }
                        else if (o.dwMajorVersion == 5)
                        {
                            switch (o.dwMinorVersion)
                            {
                                case 0:
                                    os = "Windows 2000";
                                    // Windows 2000 always gets a server suffix. The datacenter bit
                                    // is tested before enterprise, so a mask with both bits
                                    // (0x0082) reads "Datacenter Server", and a mask with neither
                                    // gives "Windows 2000 Server".
                                    if ((o.wSuiteMask & OSInfo.VER_SUITE_DATACENTER) == OSInfo.VER_SUITE_DATACENTER)
                                    {
                                        os += " Datacenter Server";
                                    }
                                    else if ((o.wSuiteMask & OSInfo.VER_SUITE_ENTERPRISE) == OSInfo.VER_SUITE_ENTERPRISE)
                                    {
                                        os += " Advanced Server";
                                    }
                                    else
                                    {
                                        os += " Server";
                                    }
                                    break;
                                case 1:
                                    os = "Windows XP";
                                    // Only the personal bit is consulted: with 0x0200 set the name
                                    // ends in Home Edition, and otherwise in Professional.
                                    if ((o.wSuiteMask & OSInfo.VER_SUITE_PERSONAL) == OSInfo.VER_SUITE_PERSONAL)
                                    {
                                        os += " Home Edition";
                                    }
                                    else
                                    {
                                        os += " Professional";
                                    }
                                    break;
                                case 2:
                                    os = "Windows Server 2003";
                                    // The tests run datacenter, enterprise, then blade, and the
                                    // first match wins. A mask carrying both 0x0080 and 0x0002
                                    // yields Datacenter Edition, and a mask with none of the three
                                    // gives Standard Edition.
                                    if ((o.wSuiteMask & OSInfo.VER_SUITE_DATACENTER) == OSInfo.VER_SUITE_DATACENTER)
                                    {
                                        os += " Datacenter Edition";
                                    }
                                    else if ((o.wSuiteMask & OSInfo.VER_SUITE_ENTERPRISE) == OSInfo.VER_SUITE_ENTERPRISE)
                                    {
                                        os += " Enterprise Edition";
                                    }
                                    else if ((o.wSuiteMask & OSInfo.VER_SUITE_BLADE) == OSInfo.VER_SUITE_BLADE)
                                    {
                                        os += " Web Edition";
                                    }
                                    else
                                    {
                                        os += " Standard Edition";
                                    }
                                    break;
                            }
                        }
                        else if (o.dwMajorVersion == 6 )
                        {
                            // server holds only the year suffix for the server path. It stays
                            // empty for workstations, so cases below that rebuild os from it
                            // produce no year there.
                            server = string.Empty;
                            // Workstations handle minors 0 and 1 only. Any other minor keeps
                            // "Unknown Windows", and the edition lookup below still appends to it,
                            // e.g. "Unknown Windows Professional Edition".
                            if (o.wProductType == OSInfo.VER_NT_WORKSTATION)
                            {
                                switch (o.dwMinorVersion)
                                {
                                    case 0:
                                        os = "Windows Vista";
                                        break;
                                    case 1:
                                        os = "Windows 7";
                                        break;
                                }
                            }
                            else
                            {
                                // Server names start as "Windows Server", and the year goes into
                                // server rather than into os. Only the cases below that
                                // concatenate server show the year.
                                os = "Windows Server";
                                switch (o.dwMinorVersion)
                                {
                                    case 0:
                                        server = " 2008";
                                        break;
                                    case 1:
                                        server = " 2008 R2";
                                        break;
                                    // Any minor other than 0 or 1 yields the " 6.x(unknown)"
                                    // suffix.
                                    default:
                                        server = " 6.x(unknown)";
                                        break;
                                }
                            }

                            // The value is read only when GetProductInfo succeeds. On failure, os
                            // keeps the name built above with no edition added.
                            UInt32 pdwReturnedProductType = 0;
                            // The service-pack numbers widen from UInt16 to Int32 implicitly,
                            // while the version numbers are cast from UInt32.
                            if (GetProductInfo((int)o.dwMajorVersion, (int)o.dwMinorVersion, o.wServicePackMajor, o.wServicePackMinor, out pdwReturnedProductType))
                            {
                                // Two kinds of case follow. Cases using += append an edition to
                                // the name built above, e.g. workstation 6.1 with
                                // PRODUCT_PROFESSIONAL gives "Windows 7 Professional Edition".
                                // Cases assigning os replace the name with a product family plus
                                // the server year.
                                switch (pdwReturnedProductType)
                                {
                                    case PRODUCT_ULTIMATE:
                                    case PRODUCT_ULTIMATE_N:
                                        os += " Ultimate Edition";
                                        break;
                                    case PRODUCT_HOME_BASIC:
                                    case PRODUCT_HOME_BASIC_N:
                                        os += " Home Basic Edition";
                                        break;
                                    case PRODUCT_HOME_PREMIUM:
                                    case PRODUCT_HOME_PREMIUM_N:
                                        os += " Home Premium Edition";
                                        break;
                                    case PRODUCT_ENTERPRISE:
                                    case PRODUCT_ENTERPRISE_N:
                                        os += " Enterprise Edition";
                                        break;
                                    case PRODUCT_BUSINESS:
                                    case PRODUCT_BUSINESS_N:
                                        os += " Business Edition";
                                        break;
                                    case PRODUCT_STARTER:
                                    case PRODUCT_STARTER_N:
                                        os += " Starter Edition";
                                        break;
                                    case PRODUCT_PROFESSIONAL:
                                    case PRODUCT_PROFESSIONAL_N:
                                        os += " Professional Edition";
                                        break;
                                    // The server cases that append with += keep os as "Windows
                                    // Server" without the year held in server. For example, 6.0
                                    // with PRODUCT_STANDARD_SERVER gives "Windows Server Standard
                                    // Edition".
                                    case PRODUCT_STANDARD_SERVER:
                                    case PRODUCT_STANDARD_SERVER_CORE:
                                    case PRODUCT_STANDARD_SERVER_V:
                                    case PRODUCT_STANDARD_SERVER_CORE_V:
                                        os += " Standard Edition";
                                        break;
                                    case PRODUCT_DATACENTER_SERVER:
                                    case PRODUCT_DATACENTER_SERVER_CORE:
                                    case PRODUCT_DATACENTER_SERVER_V:
                                    case PRODUCT_DATACENTER_SERVER_CORE_V:
                                        os += " Datacenter Edition";
                                        break;
                                    case PRODUCT_ENTERPRISE_SERVER:
                                    case PRODUCT_ENTERPRISE_SERVER_CORE:
                                    case PRODUCT_ENTERPRISE_SERVER_IA64:
                                    case PRODUCT_ENTERPRISE_SERVER_V:
                                    case PRODUCT_ENTERPRISE_SERVER_CORE_V:
                                        os += " Enterprise Edition";
                                        // This shared case adds the Itanium wording only for the
                                        // IA64 code.
                                        if (pdwReturnedProductType == OSInfo.PRODUCT_ENTERPRISE_SERVER_IA64)
                                        {
                                            os += " for Itanium-based Systems";
                                        }
                                        break;
                                    case PRODUCT_WEB_SERVER:
                                    case PRODUCT_WEB_SERVER_CORE:
                                        // Replaces the whole name, so on a 6.1 server this yields
                                        // "Windows Web Server 2008 R2".
                                        os = "Windows Web Server" + server;
                                        break;
                                    case PRODUCT_CLUSTER_SERVER:
                                        os = "Windows HPC Server" + server;
                                        break;
                                    case PRODUCT_HOME_SERVER:
                                    case PRODUCT_HOME_PREMIUM_SERVER:
                                        os = "Windows Home Server" + server;
                                        // Home Server and its premium variant share one case, and
                                        // only the premium code adds " Premium Edition".
                                        if (pdwReturnedProductType == PRODUCT_HOME_PREMIUM_SERVER)
                                        {
                                            os += " Premium Edition";
                                        }
                                        break;
                                    case PRODUCT_SMALLBUSINESS_SERVER:
                                    case PRODUCT_SMALLBUSINESS_SERVER_PREMIUM:
                                        os = "Windows Small Business Server" + server;
                                        if (pdwReturnedProductType == PRODUCT_SMALLBUSINESS_SERVER_PREMIUM)
                                        {
                                            os += " Premium Edition";
                                        }
                                        break;
                                    // Each medium-business code replaces the name with the
                                    // Essential Business Server family, the year, then its role,
                                    // e.g. "Windows Essential Business Server 2008 Security
                                    // Server".
                                    case PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT:
                                        os = "Windows Essential Business Server" + server + " Management Server";
                                        break;
                                    case PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY:
                                        os = "Windows Essential Business Server" + server + " Security Server";
                                        break;
                                    case PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING:
                                        os = "Windows Essential Business Server" + server + " Messaging Server";
                                        break;
                                    // Appends to the current name, so on a 6.0 server this reads
                                    // "Windows Server Foundation".
                                    case PRODUCT_SMALLBUSINESS_SERVER_PRIME:
                                        os += " Foundation";
                                        break;
                                    case PRODUCT_SERVER_FOR_SMALLBUSINESS:
                                        os += " for Small Business Edition";
                                        break;
                                    case PRODUCT_SERVER_FOR_SMALLBUSINESS_V:
                                        os += " for Windows Essential Server Solutions";
                                        break;
                                    case PRODUCT_HYPERV:
                                        // Replaces the whole name, e.g. "Hyper-V Server 2008 R2"
                                        // for minor 1.
                                        os = "Hyper-V Server" + server;
                                        break;
                                    case PRODUCT_STORAGE_EXPRESS_SERVER:
                                    case PRODUCT_STORAGE_EXPRESS_SERVER_CORE:
                                        // Each Storage Server edition pairs its base code with its
                                        // Core code and rebuilds the name with the year before the
                                        // edition.
                                        os = "Windows Storage Server" + server + " Express Edition";
                                        break;
                                    case PRODUCT_STORAGE_STANDARD_SERVER:
                                    case PRODUCT_STORAGE_STANDARD_SERVER_CORE:
                                        os = "Windows Storage Server" + server + " Standard Edition";
                                        break;
                                    case PRODUCT_STORAGE_WORKGROUP_SERVER:
                                    case PRODUCT_STORAGE_WORKGROUP_SERVER_CORE:
                                        os = "Windows Storage Server" + server + " Workgroup Edition";
                                        break;
                                    case PRODUCT_STORAGE_ENTERPRISE_SERVER:
                                    case PRODUCT_STORAGE_ENTERPRISE_SERVER_CORE:
                                        os = "Windows Storage Server" + server + " Enterprise Edition";
                                        break;
                                    // Any code not matched above gets " Unknown Edition" appended
                                    // to the current name. This includes PRODUCT_UNDEFINED,
                                    // PRODUCT_UNLICENSED and the solution or embedded codes
                                    // declared in this class.
                                    default:
                                        os += " Unknown Edition";
                                        break;
                                }
                            }
                        }
                        break;
                }
                // A 9x platform whose major is not 4, or whose minor is not 0, 10 or 90, also
                // reaches this point with "Unknown Windows".
                return os;
            }
        }
    }
}
