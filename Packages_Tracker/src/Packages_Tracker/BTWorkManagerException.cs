/*
 * Declares a serializable exception type for the work-manager code, with the three standard
 * exception constructors.
 */
using System;

namespace Packages_Tracker
{
    [Serializable]
    public class BTWorkManagerException : Exception
    {
        public BTWorkManagerException() { }
        public BTWorkManagerException(string message) : base(message) { }
        public BTWorkManagerException(string message, Exception inner) : base(message, inner) { }
    }
}
