using MessagePack;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace ChatApp.Shared
{
    /// <summary>
    /// The BSON document id of a stored model. It is not sent with MessagePack.
    /// </summary>
    public class MongoId
    {
        [BsonId]
        [IgnoreMember]
        public ObjectId Id { get; set; }
    }
}
