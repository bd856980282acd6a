/*
 * Wraps a validation exception from the LiquidTechnologies runtime and pulls from the nested
 * exceptions a readable reason and the name of the element that failed validation.
 */
using System;
using LiquidTechnologies.Runtime.Net20;

namespace Galmevo.BML
{
    public class ValidationFailedException : ApplicationException
    {
        public string InvalidElement { get; private set;}
        public Exception InnermostException { get; private set; }
        private string _reason;

        public ValidationFailedException(LtValidationException innerException)
            : this("", innerException)
        {
        }

        public ValidationFailedException(string message, LtValidationException innerException)
            : base(message, innerException)
        {
            // Walks InnerException links to the end of the chain, whatever the exception types
            // along the way.
            InnermostException = GetInnermostException(innerException);
            GetInvalidElement(innerException);
            _reason = innerException.Message;
            DetermineRootCause(innerException);
        }

        public string Reason
        {
            // Removes the brackets that mark the element name. For example, "Element [hole]
            // invalid" becomes "Element hole invalid".
            get { return _reason.Replace("[", "").Replace("]", ""); }
        }

        /// <summary>
        /// Recurses while the inner exception is also an LtValidationException. Each level replaces
        /// _reason, so the deepest validation message is the one kept.
        /// </summary>
        private void DetermineRootCause(LtValidationException ex)
        {
            LtValidationException childEx = ex.InnerException as LtValidationException;
            if (childEx != null) {
                GetInvalidElement(ex);
                _reason = childEx.Message;
                DetermineRootCause(childEx);
            }
        }

        /// <summary>
        /// Takes the text between the first "[" and the first "]". For "Element [hole] invalid" the
        /// result is "hole". It is empty when either bracket is missing.
        /// </summary>
        private void GetInvalidElement(LtValidationException ex)
        {
            InvalidElement = "";
            if ((ex != null) && (!string.IsNullOrEmpty(ex.Message))) {
                int startElementLocation = ex.Message.IndexOf("[");
                int endElementLocation = ex.Message.IndexOf("]");
                if ((startElementLocation != -1) && (endElementLocation != -1))
                    InvalidElement = ex.Message.Substring(startElementLocation + 1, endElementLocation - startElementLocation - 1);
            }
        }

        private Exception GetInnermostException(Exception ex)
        {
            return ex.InnerException == null ? ex : GetInnermostException(ex.InnerException);
        }
    }
}
