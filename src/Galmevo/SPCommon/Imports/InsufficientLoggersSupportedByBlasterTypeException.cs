/*
 * Exception with a fixed message for a blaster type that supports too few loggers for those in
 * use.
 */
using System;

namespace Galmevo.SPCommon.Imports {
    public class InsufficientLoggersSupportedByBlasterTypeException : Exception {
        public InsufficientLoggersSupportedByBlasterTypeException() 
            : base("The specified blaster type cannot support the number loggers already in use.") {
        }
    }
}
