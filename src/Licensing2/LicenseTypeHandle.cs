/*
 * Turns the type tokens that the code keeps as numbers into the types they stand for.
 */
using System;

namespace Licensing2
{
    internal static class LicenseTypeHandle
    {
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            switch (token)
            {
                case 33554442:
                    return typeof(ZenviVioAccessBridge.CommonMethods).TypeHandle;
                case 33554484:
                    return typeof(Licensing.EmbeddedLicenseProvider).TypeHandle;
                default:
                    throw new ArgumentOutOfRangeException(nameof(token), token, "Unknown type token.");
            }
        }
    }
}
