using System;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.Exception;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension.Exception
{
    /// <summary>
    /// iPCSBrushExtensionException
    /// </summary>
    /// <remarks>
    /// You can use this exception class to express the exception distinctively on iPCSBrushExtension.
    /// </remarks>
    public class iPCSBrushExtensionException : GraphicSystemException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="iPCSBrushExtensionException"/> class.
        /// </summary>
        public iPCSBrushExtensionException()
		{
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="iPCSBrushExtensionException"/> class with a msg.
		/// </summary>
		/// <param name="msg">String that describes the exception.</param>
        public iPCSBrushExtensionException(string msg) : base(msg)
		{
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="iPCSBrushExtensionException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="msg">String that describes the exception.</param>
		/// <param name="innerException">Exception class instance that is the inner part of the exception thrown this time.</param>
        public iPCSBrushExtensionException(string msg, System.Exception innerException) : base(msg, innerException)
		{
		}

	}
}
