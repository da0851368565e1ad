/*
 * Protobuf-net contract that declares no fields, so a fresh instance serializes to zero bytes.
 * Only its type and any unknown fields it picked up carry information.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"COpenDragonWarHelpUiMsg1736")]
    public class COpenDragonWarHelpUiMsg1736 : global::ProtoBuf.IExtensible
    {
        public COpenDragonWarHelpUiMsg1736() { }

        /// <summary>
        /// Any field read off the wire lands here, since the class declares no tags of its own.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
