/*
 * Wraps a value of any type T as a runtime-only tweak that converts implicitly back to T, with
 * numeric reads going through ToFloat and ToInt on the boxed value.
 */
using UnityEngine;

public class ClassTweak<T> : RuntimeOnlyTweak
{
    public T value;

    public override Tweak Set(object o)
    {
        // A direct cast, so an object that is not a T throws InvalidCastException rather than
        // being converted.
        value = (T)o;
        return this;
    }

    public override float AsFloat()
    {
        return ((object)value).ToFloat();
    }

    public override int AsInt()
    {
        return ((object)value).ToInt();
    }

    public override string AsString()
    {
        return value.ToString();
    }

    public override int Compare(Tweak other)
    {
        return -1;
    }

    public override object AsObject()
    {
        return value;
    }

    public static implicit operator T(ClassTweak<T> ct) { return ct.value; }
}
