/*
 * An Exception subtype that only passes its message to the base class.
 */
using System;

namespace Shared.Utils.Utilities
{
    public class AppSettingNotFoundException : Exception
    {
        public AppSettingNotFoundException(string message) : base(message)
        {
        }
    }
}
