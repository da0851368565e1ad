/*
 * Protobuf-net contract holding one required int, iconState, at tag 1. The class places no bounds
 * on the value, so any int a peer sends is stored as is.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SDragonUnionBattleIconStateMsg1756")]
    public class SDragonUnionBattleIconStateMsg1756 : global::ProtoBuf.IExtensible
    {
        public SDragonUnionBattleIconStateMsg1756() { }

        private int _iconState;

        /// <summary>
        /// TwosComplement varint: iconState 1 encodes as 08 01, and a negative state would take ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"iconState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int iconState
        {
            get { return _iconState; }
            set { _iconState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
