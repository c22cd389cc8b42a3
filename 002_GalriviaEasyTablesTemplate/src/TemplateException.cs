using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Galrivia.EasyTables.Template {
    /// <summary>
    /// Represents template (code generation) errors!
    /// </summary>
    [Serializable]
    public class TemplateException : Exception,  ISerializable
    {
        /// <summary>
        /// Defaults to TemplateExceptions.Default in every constructor and is set otherwise only by
        /// the constructor that takes a TemplateExceptions value. Nothing shown reads it, and there
        /// is no serialization constructor, so the value is not carried through ISerializable.
        /// </summary>
        private                   TemplateExceptions type;

        /// <summary>
        /// Default constructor!
        /// </summary>
        public TemplateException() { type = TemplateExceptions.Default; }

        /// <summary>
        /// Constructor!
        /// </summary>
        /// <param name="theMessage">message to be propageted!</param>
        public TemplateException(String theMessage) : base(theMessage) { type = TemplateExceptions.Default; }

        /// <summary>
        /// Constructor!
        /// </summary>
        /// <param name="theMessage">message to be propageted!</param>
        /// <param name="theTemplateExceptions">type of exception!</param>
        public TemplateException(String theMessage, TemplateExceptions theTemplateExceptions) 
        : this(theMessage) { type = theTemplateExceptions; }

        /// <summary>
        /// Constructor!
        /// </summary>
        /// <param name="theMessage">message to be propageted!</param>
        /// <param name="theInnerException">Inner exception that caused the problem!</param>
        public TemplateException(String theMessage, System.Exception theInnerException) 
        : base(theMessage, theInnerException) { type = TemplateExceptions.Default; }
    } // End of class TemplateException!
} // End of namespace Galrivia.EasyTables.Template!
