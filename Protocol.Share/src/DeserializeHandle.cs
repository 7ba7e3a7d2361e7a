/*
 * Delegate type for reading a typed value from a byte buffer, with the read position passed by
 * ref.
 */
namespace Protocol.Share
{
    public delegate bool DeserializeHandle(byte[] buffer, ref int index, System.Type type, out object value);
}
