/*
 * Declares a protobuf-net message with no fields of its own, so its body serializes empty. Any
 * unknown fields that arrive are held in the extension object and are written back on
 * reserialization.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CBackToGameMsg636")]
    public class CBackToGameMsg636 : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
