/*
 * Delegate type for turning a typed value into a byte buffer, returning a bool alongside it.
 */
using System;

namespace Protocol.Share
{
    public delegate bool SerializeHandle(Type type, object value, out byte[] buffer);
}
