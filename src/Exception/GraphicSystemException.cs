using System;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Exception
{
    /// <summary>
    /// GraphicSystemException
    /// </summary>
    /// <remarks>
    /// The base class of the exceptions that the graphic system throws.
    /// </remarks>
    public class GraphicSystemException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicSystemException"/> class.
        /// </summary>
        public GraphicSystemException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicSystemException"/> class with a msg.
        /// </summary>
        /// <param name="msg">String that describes the exception.</param>
        public GraphicSystemException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicSystemException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="msg">String that describes the exception.</param>
        /// <param name="innerException">Exception class instance that is the inner part of the exception thrown this time.</param>
        public GraphicSystemException(string msg, System.Exception innerException) : base(msg, innerException)
        {
        }
    }
}
