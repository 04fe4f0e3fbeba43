// Stand-in for Revit's API (Autodesk.Revit.Attributes): just what the add-in calls.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        /// <summary>
        /// Only Manual is defined; Revit's TransactionMode also has ReadOnly.
        /// </summary>
        Manual = 1
    }

    public enum RegenerationOption
    {
        Manual = 1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option)
        {
        }
    }
}
