/*
 * Declares a protobuf-net message with no fields, so its serialized body is empty and only the
 * message type itself says anything. Any fields received anyway are kept by the extension object
 * and survive a round trip.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BLadderMatchAllAgreeMsg635")]
    public class BLadderMatchAllAgreeMsg635 : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
