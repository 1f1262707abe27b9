// Stand-in for the Java.* types that Xamarin.Android binds: only what src/ uses.
namespace Java.Lang
{
    public class Object
    {
        public static implicit operator Object(int value) => new Int32Box(value);
        public static explicit operator int(Object value) => ((Int32Box)value).Value;
        sealed class Int32Box : Object
        {
            public readonly int Value;
            public Int32Box(int value) { Value = value; }
        }
    }

    public interface ICharSequence
    {
        int Length();
    }
}
// Namespaces that src/ imports without using anything from them.
namespace Java.IO { internal sealed class Placeholder { } }
namespace Java.Net { internal sealed class Placeholder { } }
namespace Java.Security { internal sealed class Placeholder { } }
namespace Java.Util { internal sealed class Placeholder { } }
namespace Java.Util.Regex { internal sealed class Placeholder { } }
