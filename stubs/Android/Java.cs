// Stand-in for the Java interop types of Mono.Android that the head uses: Java.Lang.Object (base of every
// Android object), Java.Lang.Class, the two Java runtime exceptions the stand-in throws, and
// Org.Xml.Sax.IXMLReader (a parameter type of Html.ITagHandler).
using System;

namespace Java.Lang
{
    public class Object { }

    public sealed class Class : Object
    {
        Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        public static Class FromType(Type type) => new Class(type);
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Org.Xml.Sax
{
    public interface IXMLReader { }
}
