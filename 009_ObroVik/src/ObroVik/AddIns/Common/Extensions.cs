/*
 * Reflection helpers that reach non-public instance members of any object by name. Lookups use
 * Instance | NonPublic, so public members and private members declared on a base type are not
 * found.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
    using Excel = Microsoft.Office.Interop.Excel;

    [ComVisible(false)]
    internal static class Extensions
    {
        /// <summary>
        /// A missing field is ignored silently; a null obj throws from GetType.
        /// </summary>
        public static void SetField(this object obj, string fieldName, object value)
        {
            FieldInfo fi = obj.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fi != null)
                fi.SetValue(obj, value);
        }

        /// <summary>
        /// Returns null both for a missing field and for a field holding null, so the two cases
        /// look the same to the caller.
        /// </summary>
        public static object GetField(this object obj, string fieldName)
        {
            FieldInfo fi = obj.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fi != null)
            {
                object val = fi.GetValue(obj);
                return val;
            }
            return null;
        }

        public static object GetProperty(this object obj, string propertyName)
        {
            PropertyInfo pi = obj.GetType().GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (pi != null)
            {
                object val = pi.GetValue(obj, null);
                return val;
            }

            return null;
        }

        /// <summary>
        /// Unlike the other helpers it does not check for a missing property, so an unknown name
        /// throws NullReferenceException.
        /// </summary>
        public static void SetProperty(this object obj, string propertyName, object value)
        {
            PropertyInfo pi = obj.GetType().GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(obj, value, null);
        }

        /// <summary>
        /// InvokeMember picks the overload from the argument types and throws
        /// MissingMethodException when no non-public instance method matches.
        /// </summary>
        public static object InvokeMethod(this object obj, string methodName, params object[] args)
        {
            Type type = obj.GetType();
            object val = type.InvokeMember(methodName, System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, obj, args);
            return val;
        }
    }
}
