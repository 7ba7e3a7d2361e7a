/*
 * Converts a JoinRequest to and from a MessagePack array of three strings, in the fixed order room
 * name, user name, nickname. Serialize writes the array header and then each string through the
 * resolver's string formatter. Deserialize reads the elements by position into locals and builds
 * the object after the loop. Position is the only link between the two methods, so they must keep
 * the same order.
 */
#pragma warning disable 618
#pragma warning disable 414
#pragma warning disable 168
#pragma warning disable SA1129 // Do not use default value type constructor
#pragma warning disable SA1200 // Using directives should be placed correctly
#pragma warning disable SA1403 // File may only contain a single namespace
#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack.Formatters.ChatApp.Shared
{
    /// <summary>
    /// ChatApp.Shared.JoinRequest
    /// </summary>
    public sealed class JoinRequestFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::ChatApp.Shared.JoinRequest>
    {

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::ChatApp.Shared.JoinRequest value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count of 3 must match the number of values written after it, because
            // readers use it to know how many elements follow.
            writer.WriteArrayHeader(3);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RoomName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.UserName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Nickname, options);
        }

        public global::ChatApp.Shared.JoinRequest Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A nil in place of the array throws InvalidOperationException instead of producing a
            // null JoinRequest.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string __RoomName__ = default(string);
            string __UserName__ = default(string);
            string __Nickname__ = default(string);

            // Loops over however many elements the incoming array holds. With a length of 2,
            // Nickname stays null. Elements past index 2 fall to the default case and are skipped,
            // which keeps the reader positioned correctly for any data that follows.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __RoomName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __UserName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __Nickname__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Built only after every element is read, through a parameterless constructor and
            // property setters.
            var ____result = new global::ChatApp.Shared.JoinRequest();
            ____result.RoomName = __RoomName__;
            ____result.UserName = __UserName__;
            ____result.Nickname = __Nickname__;
            return ____result;
        }
    }

}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore SA1129 // Do not use default value type constructor
#pragma warning restore SA1200 // Using directives should be placed correctly
#pragma warning restore SA1403 // File may only contain a single namespace
#pragma warning restore SA1649 // File name should match first type name
