/*
 * Declares a protobuf-net message with one optional bool, startFollow.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRequestFollowInfoMsg645")]
    public class CRequestFollowInfoMsg645 : global::ProtoBuf.IExtensible
    {
        private bool _startFollow = default;
        /// <summary>
        /// Only true is written, because false equals the DefaultValue and is omitted. An empty
        /// message and one with startFollow false therefore decode to the same object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"startFollow", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool startFollow
        {
            get { return _startFollow; }
            set { _startFollow = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
