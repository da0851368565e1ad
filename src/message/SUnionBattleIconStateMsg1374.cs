/*
 * Sends one required integer, iconState, as protobuf field 1, and keeps unknown fields in its
 * extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SUnionBattleIconStateMsg1374")]
    public class SUnionBattleIconStateMsg1374 : IExtensible
    {
        private int _iconState;
        private IExtension extensionObject;
        public SUnionBattleIconStateMsg1374() { }

        /// <summary>
        /// Required, so an iconState of 0 is still written. Any int value round-trips unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"iconState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int iconState
        {
            get { return _iconState; }
            set { _iconState = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
