/*
 * Defines a validation failure exception that can carry the offending property's name next to the
 * message and an optional inner exception.
 */
using System;

namespace Solvorio.Common
{
    public class ValidationException : Exception
    {
        public ValidationException(string msg)
            : base(msg)
        {

        }



        /// <summary>
        /// The name is kept apart from Message, which holds only xMessage.
        /// </summary>
        public ValidationException(string xPropertyName, string xMessage)
            : base(xMessage)
        {
            this.PropertyName = xPropertyName;
        }



        public ValidationException(string msg, Exception innerEx)
            : base(msg, innerEx)
        {

        }



        public ValidationException(string xPropertyName, string msg, Exception innerEx)
            : base(msg, innerEx)
        {
            this.PropertyName = xPropertyName;
        }



        /// <summary>
        /// Stays null when a constructor without a property name is used, unless set later.
        /// </summary>
        public string PropertyName { get; set; }

    }
}
