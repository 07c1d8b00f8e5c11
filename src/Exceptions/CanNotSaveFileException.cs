/*
 * Declares three exception types, for failing to save, to load and to delete a file. Each derives
 * from ApplicationException and offers three constructors: one with no arguments, one with a
 * message, and one with a message and an inner exception.
 */
using System;

namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Exceptions
{
    public class CanNotSaveFileException : ApplicationException
    {
        public CanNotSaveFileException()
        {

        }

        public CanNotSaveFileException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Keeps the caught exception as InnerException, so the cause of the failed save stays
        /// available to whoever catches this one.
        /// </summary>
        public CanNotSaveFileException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    public class CanNotLoadFileException : ApplicationException
    {
        public CanNotLoadFileException()
        {

        }

        public CanNotLoadFileException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Keeps the underlying load error as InnerException.
        /// </summary>
        public CanNotLoadFileException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }

    public class CanNotDeleteFileException : ApplicationException
    {
        public CanNotDeleteFileException()
        {

        }

        public CanNotDeleteFileException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Keeps the underlying delete error as InnerException.
        /// </summary>
        public CanNotDeleteFileException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
