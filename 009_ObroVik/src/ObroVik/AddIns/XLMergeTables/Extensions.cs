/*
 * Extension helpers that read and write non-public instance fields and properties and invoke
 * non-public methods of any object through reflection. They also add shorthands that send or post
 * a window message value to a window handle through the shared WinAPI wrappers. Each reflection
 * helper looks the member up by name on the object's runtime type on every call.
 */
using System;

namespace ObroVik.AddIns.XLMergeTables
{
    internal static class Extensions
    {
        public static void SetField(this Object obj, string fieldName, Object value)
        {
            // These flags match only non-public instance fields. For a public or static name,
            // GetField returns null and the chained SetValue throws NullReferenceException.
            obj.GetType().GetField(fieldName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(obj, value);
        }

        public static Object GetField(this Object obj, string fieldName)
        {
            return obj.GetType().GetField(fieldName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(obj);
        }

        public static Object GetProperty(this Object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(obj, null);
        }

        public static void SetProperty(this Object obj, string propertyName, Object value)
        {
            obj.GetType().GetProperty(propertyName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(obj, value, null);
        }

        public static Object InvokeMethod(this Object obj, string methodName, params Object[] args)
        {
            // When several non-public methods share the name, the default binder picks one by the
            // runtime types of args.
            return obj.GetType().InvokeMember(methodName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.InvokeMethod, null, obj, args);
        }

        public static int Send(this Common.Windows.WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            // SendMessage waits until the target window has handled the message, and its IntPtr
            // result is narrowed to int.
            return (int)Common.Windows.WinAPI.SendMessage(hwnd, (int)msg, wParam, lParam);
        }

        public static void Post(this Common.Windows.WinAPI.Messages msg, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
        {
            // PostMessage queues the message and returns at once; its success flag is discarded.
            Common.Windows.WinAPI.PostMessage(hwnd, (int)msg, wParam, lParam);
        }
    }
}
