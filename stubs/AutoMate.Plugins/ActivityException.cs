// Stands in for AutoMate's plug-in SDK: the error an activity reports to the user.
using System;

namespace AutoMate.Plugins
{
    public class ActivityException : Exception
    {
        public ActivityException(string message) : base(message)
        {
        }
    }
}
