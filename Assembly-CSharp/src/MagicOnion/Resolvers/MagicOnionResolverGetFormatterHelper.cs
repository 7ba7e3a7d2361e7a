/*
 * Builds MessagePack formatters for a fixed set of fourteen types: arrays of the shared chat
 * types, several DynamicArgumentTuple shapes, and Dictionary<int, int>. The static constructor
 * fills a dictionary once, giving each type a small integer key. GetFormatter looks the requested
 * type up and switches on that key to construct the matching formatter. Types not in the table
 * yield null.
 */
namespace MagicOnion.Resolvers
{
    using System;
    using global::MessagePack;

    internal static class MagicOnionResolverGetFormatterHelper
    {
        /// <summary>
        /// Each value here must equal a case label in GetFormatter. Adding a type means adding both
        /// an entry and a case with the same number.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

        static MagicOnionResolverGetFormatterHelper()
        {
            // The capacity of 14 matches the entry count. Keys match on exact Type, so
            // DynamicArgumentTuple<string, string> (12) and DynamicArgumentTuple<string, string,
            // string> (11) are separate entries.
            lookup = new global::System.Collections.Generic.Dictionary<Type, int>(14)
            {
                {typeof(global::ChatApp.Shared.BundleResponse[]), 0 },
                {typeof(global::ChatApp.Shared.Player[]), 1 },
                {typeof(global::ChatApp.Shared.Product[]), 2 },
                {typeof(global::ChatApp.Shared.TradeData[]), 3 },
                {typeof(MagicOnion.DynamicArgumentTuple<int, int, int, int, int, global::System.DateTime>), 4 },
                {typeof(MagicOnion.DynamicArgumentTuple<int, int, int>), 5 },
                {typeof(MagicOnion.DynamicArgumentTuple<int, int>), 6 },
                {typeof(MagicOnion.DynamicArgumentTuple<int, string, string>), 7 },
                {typeof(MagicOnion.DynamicArgumentTuple<string, bool>), 8 },
                {typeof(MagicOnion.DynamicArgumentTuple<string, int>), 9 },
                {typeof(MagicOnion.DynamicArgumentTuple<string, string, string, string>), 10 },
                {typeof(MagicOnion.DynamicArgumentTuple<string, string, string>), 11 },
                {typeof(MagicOnion.DynamicArgumentTuple<string, string>), 12 },
                {typeof(global::System.Collections.Generic.Dictionary<int, int>), 13 },
            };
        }

        /// <summary>
        /// Returns object because the formatter's generic type differs per key. Every call
        /// constructs a new instance, and nothing is cached here.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            int key;
            // A null t makes TryGetValue throw ArgumentNullException rather than return null.
            if (!lookup.TryGetValue(t, out key))
            {
                return null;
            }

            switch (key)
            {
                case 0: return new global::MessagePack.Formatters.ArrayFormatter<global::ChatApp.Shared.BundleResponse>();
                case 1: return new global::MessagePack.Formatters.ArrayFormatter<global::ChatApp.Shared.Player>();
                case 2: return new global::MessagePack.Formatters.ArrayFormatter<global::ChatApp.Shared.Product>();
                case 3: return new global::MessagePack.Formatters.ArrayFormatter<global::ChatApp.Shared.TradeData>();
                // Each constructor argument is the default of the matching type argument, in the
                // same order: 0 for int, false for bool, null for string, default for DateTime.
                case 4: return new MagicOnion.DynamicArgumentTupleFormatter<int, int, int, int, int, global::System.DateTime>(default(int), default(int), default(int), default(int), default(int), default(global::System.DateTime));
                case 5: return new MagicOnion.DynamicArgumentTupleFormatter<int, int, int>(default(int), default(int), default(int));
                case 6: return new MagicOnion.DynamicArgumentTupleFormatter<int, int>(default(int), default(int));
                case 7: return new MagicOnion.DynamicArgumentTupleFormatter<int, string, string>(default(int), default(string), default(string));
                case 8: return new MagicOnion.DynamicArgumentTupleFormatter<string, bool>(default(string), default(bool));
                case 9: return new MagicOnion.DynamicArgumentTupleFormatter<string, int>(default(string), default(int));
                case 10: return new MagicOnion.DynamicArgumentTupleFormatter<string, string, string, string>(default(string), default(string), default(string), default(string));
                case 11: return new MagicOnion.DynamicArgumentTupleFormatter<string, string, string>(default(string), default(string), default(string));
                case 12: return new MagicOnion.DynamicArgumentTupleFormatter<string, string>(default(string), default(string));
                case 13: return new global::MessagePack.Formatters.DictionaryFormatter<int, int>();
                // This is reached only if lookup holds a key that has no case above.
                default: return null;
            }
        }
    }
}
