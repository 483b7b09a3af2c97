/*
 * Reads and writes non-public instance fields and properties and calls non-public instance methods
 * by name through reflection, and sends or posts a WinAPI message code to a window handle. Each
 * reflection helper looks up the member on the object's runtime type with NonPublic and Instance
 * flags only, so public members are not found. If no member matches, the lookup returns null and
 * the chained call throws NullReferenceException.
 */
using System;
using System.Reflection;
using ObroVik.AddIns.Common.Windows;

namespace ObroVik.AddIns.XLCombineRows {
    internal static class Extensions
    {
        /// <summary>
        /// Private fields declared only on a base class are not visible through the derived runtime
        /// type, so the lookup fails for them.
        /// </summary>
        public static void SetField(this object obj, string fieldName, object value)
        {
            obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value);
        }

        public static object GetField(this object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        public static object GetProperty(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj, null);
        }

        public static void SetProperty(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value, null);
        }

        /// <summary>
        /// The default binder picks the overload whose parameters match the runtime types of args.
        /// </summary>
        public static object InvokeMethod(this object obj, string methodName, params object[] args)
        {
            return obj.GetType().InvokeMember(methodName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, obj, args);
        }

        /// <summary>
        /// SendMessage waits until the target window has processed the message; the result is cast
        /// to Int32.
        /// </summary>
        public static Int32 Send(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            return (Int32)WinAPI.SendMessage(hwnd, (Int32)msg, wParam, lParam);
        }

        /// <summary>
        /// PostMessage only queues the message and returns without waiting, and its result is
        /// discarded.
        /// </summary>
        public static void Post(this WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            WinAPI.PostMessage(hwnd, (Int32)msg, wParam, lParam);
        }
    }
}
