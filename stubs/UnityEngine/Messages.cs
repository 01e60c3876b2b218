// Part of the stand-in for Unity's engine: finds and calls script methods by name, as Unity's messages do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Looks up parameterless methods by name on any access level, walking base types; calls them safely.</summary>
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The parameterless instance method of that name on the type or a base type, or null.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (name == null) return null;
            var key = (type, name);
            if (s_cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
            }
            s_cache[key] = found;
            return found;
        }

        /// <summary>Sends the message to the behaviour when it has such a method.</summary>
        internal static void Send(MonoBehaviour target, string name)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method != null) Call(target, method);
        }

        /// <summary>Calls the method; an exception is printed as "error: ..." and the game goes on.</summary>
        internal static object Call(object target, MethodInfo method)
        {
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        /// <summary>Prints an exception the way Unity's console shows it: "error: " and the exception.</summary>
        internal static void Report(Exception e) { Host.Print("error: " + e); }
    }
}
