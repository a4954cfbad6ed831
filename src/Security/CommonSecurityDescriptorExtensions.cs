/*
 * Declares interop pieces for Windows security. These are the advapi32 call that turns a binary
 * security descriptor into its SDDL string form, the SECURITY_INFORMATION values selecting which
 * parts to include, and the access-mask bits.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
namespace FenteNor.Cafe.Security
{
    public static class CommonSecurityDescriptorExtensions
    {
        #region ConvertSecurityDescriptorToStringSecurityDescriptor
        /// <summary>
        /// The descriptor goes in as bytes, and the string comes back as an unmanaged pointer plus
        /// a length, which the caller must marshal and free. SetLastError lets
        /// Marshal.GetLastWin32Error report why a false return happened.
        /// </summary>
        [DllImport("Advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool
            ConvertSecurityDescriptorToStringSecurityDescriptor(
                [In]byte[] securityDescriptor,
                [In]Int32 requestedStringSDRevision,
                [In]SecurityInformation securityInformation,
                out IntPtr stringSecurityDescriptor,
                out Int32 stringSecurityDescriptorLen
            );
        #endregion
    }

    /// <summary>
    /// Values can be OR-ed to request several parts, for example Owner | Dacl gives 0x5; the
    /// protected and unprotected variants sit in the top bits.
    /// </summary>
    internal enum SecurityInformation : uint
    {
        OwnerSecurityInformation = 0x00000001,
        GroupSecurityInformation = 0x00000002,
        DaclSecurityInformation = 0x00000004,
        SaclSecurityInformation = 0x00000008,
        LabelSecurityInformation = 0x00000010,
        ProtectedDaclSecurityInformation = 0x80000000,
        ProtectedSaclSecurityInformation = 0x40000000,
        UnprotectedDaclSecurityInformation = 0x20000000,
        UnprotectedSaclSecurityInformation = 0x10000000,
    } // SECURITY_INFORMATION

    // Now for the Access Mask

    [Flags]
    public enum AccessMask : uint
    {
        /// <summary>
        /// Low bits are object-specific rights, 0x00010000 to 0x00100000 are standard rights, and
        /// the top four bits are generic rights; for example, FileReadData | FileWriteData is 0x3.
        /// </summary>
        FileReadData = 0x00000001, // file & pipe
        FileWriteData = 0x00000002, // file & pipe
        FileAppendData = 0x00000004, // file
        FileReadEA = 0x00000008, // file & directory
        FileWriteEA = 0x00000010, // file & directory
        FileExecute = 0x00000020, // file
        FileDeleteChild = 0x00000040, // directory
        FileReadAttributes = 0x00000080, // all
        FileWriteAttributes = 0x00000100, // all

        Delete = 0x00010000, // all
        ReadControl = 0x00020000, // all
        WriteDac = 0x00040000, // all
        WriteOwner = 0x00080000, // all
        Synchronize = 0x00100000, // all

        AccessSystemSecurity = 0x01000000, // all
        MaximumAllowed = 0x02000000, // all

        GenericAll = 0x10000000, // all
        GenericExecute = 0x20000000, // all
        GenericWrite = 0x40000000, // all
        GenericRead = 0x80000000, // all
    }
}
