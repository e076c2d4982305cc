using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace System.Windows.Forms
{
    /// <summary>
    /// Reads the access rules on a path. Where the platform has no access control lists (Mono on
    /// Unix), the rules come from the path's Unix permissions for the current user.
    /// </summary>
    public static class FileSystemPermission
    {
        public class Permission
        {
            public string Identity { get; }
            public FileSystemRights Rights { get; }
            public AccessControlType AccessControlType { get; }
            public Permission(string identity, FileSystemRights rights, AccessControlType accesscontroltype)
            {
                Identity = identity;
                Rights = rights;
                AccessControlType = accesscontroltype;
            }
            public override string ToString() => Identity + ": " + AccessControlType + " " + Rights;
        }

        public static class Directory
        {
            /// <summary>
            /// True when the current user or one of their groups is allowed every asked right and
            /// none of them is denied.
            /// </summary>
            public static bool HasPermission(string path, FileSystemRights rights)
            {
                List<Permission> permissions = GetDirectorySecurity(path).ToList();
                WindowsIdentity user = Unix ? null : WindowsIdentity.GetCurrent();
                IEnumerable<string> identities = Unix ? new[] { Environment.UserName } : new[] { user.User.Value }.Concat(user.Groups.Select(group => group.Value));
                var own = permissions.Where(permission => identities.Contains(permission.Identity));
                if (own.Any(permission => permission.AccessControlType == AccessControlType.Deny && (permission.Rights & rights) != 0)) return false;
                FileSystemRights allowed = own.Where(permission => permission.AccessControlType == AccessControlType.Allow).Aggregate((FileSystemRights)0, (all, permission) => all | permission.Rights);
                return (allowed & rights) == rights;
            }
        }

        public static IEnumerable<Permission> GetDirectorySecurity(string path)
        {
            if (Unix) return UnixPermissions(path);
            return Rules(IO.Directory.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier)));
        }

        public static IEnumerable<Permission> GetFileSecurity(string path)
        {
            if (Unix) return UnixPermissions(path);
            return Rules(IO.File.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier)));
        }

        static bool Unix => Environment.OSVersion.Platform == PlatformID.Unix;

        static IEnumerable<Permission> Rules(AuthorizationRuleCollection rules)
        {
            return rules.Cast<FileSystemAccessRule>().Select(rule => new Permission(rule.IdentityReference.Value, rule.FileSystemRights, rule.AccessControlType)).ToList();
        }

        [DllImport("libc", SetLastError = true)]
        static extern int access(string path, int mode);

        /// <summary>
        /// One Permission for the current user with the rights that read (4), write (2) and
        /// execute (1) access grant. The tree adds a backslash to root paths; it is cut off here.
        /// </summary>
        static IEnumerable<Permission> UnixPermissions(string path)
        {
            string unixpath = path.Length > 1 ? path.TrimEnd('\\') : path;
            FileSystemRights rights = 0;
            if (access(unixpath, 4) == 0) rights |= FileSystemRights.Read;
            if (access(unixpath, 2) == 0) rights |= FileSystemRights.Write;
            if (access(unixpath, 1) == 0) rights |= FileSystemRights.ExecuteFile;
            return new[] { new Permission(Environment.UserName, rights, AccessControlType.Allow) };
        }
    }
}
