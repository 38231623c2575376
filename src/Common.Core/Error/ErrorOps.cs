/*
 * Logs an exception and rethrows it as a CoreException whose ErrorCode is picked from the
 * exception's runtime type name. One shared Error object is created on demand by InstanceOf. Load
 * throws on every path, so a call to it never returns normally.
 */
namespace PELDEBEX.ServerCluster.Common
{
    using PELDEBEX.ServerCluster.Database;
    using PELDEBEX.Utils.Common;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;

    //------------------------------------------------------------------------//
    [SuppressMessage("Style", "IDE1006:命名样式", Justification = "<挂起>")]
    public class Error
    {
        //--------------------------------------------------------------------//
        private static readonly Microsoft.Extensions.Logging.ILogger logger = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        //--------------------------------------------------------------------//
        private static Error? instance;

        //--------------------------------------------------------------------//
        internal Error()
        { }

        //--------------------------------------------------------------------//
        public static Error InstanceOf()
        {
            // Created on the first call and reused afterwards. The constructor is internal, so
            // code outside the assembly gets an instance only through this method.
            instance ??= new();

            return instance;
        }

        //--------------------------------------------------------------------//
        public void Load(string cls, Exception ex)
        {
            // The original exception is logged with cls as the message before it is replaced,
            // because the CoreException below is built from the code alone and not from ex.
            logger.LogError(ex, cls);

            // Matching uses the exact full type name, so subclasses fall to the default. For
            // example, a FileNotFoundException gives UnknownException, not IOException.
            switch (ex.GetType().ToString())
            {
                case "System.ArgumentException":
                    throw new CoreException(ErrorCode.ArgumentException);

                case "System.ArgumentNullException":
                    throw new CoreException(ErrorCode.ArgumentNullException);

                case "System.IO.PathTooLongException":
                    throw new CoreException(ErrorCode.PathTooLongException);

                case "System.IO.DirectoryNotFoundException":
                    throw new CoreException(ErrorCode.DirectoryNotFoundException);

                case "System.UnauthorizedAccessException":
                    throw new CoreException(ErrorCode.UnauthorizedAccessException);

                case "System.NotSupportedException":
                    throw new CoreException(ErrorCode.NotSupportedException);

                // InvalidOperationException maps to InvalidItemException, a code whose name
                // differs from the exception's name.
                case "System.InvalidOperationException":
                    throw new CoreException(ErrorCode.InvalidItemException);

                case "System.IO.IOException":
                    throw new CoreException(ErrorCode.IOException);

                case "System.IO.IOException: The process cannot access the file '":
                    throw new CoreException(ErrorCode.IOException);

                // Any type not listed above, including subclasses of listed ones, ends here.
                default:
                    throw new CoreException(ErrorCode.UnknownException);
            }
        }
    }
}
