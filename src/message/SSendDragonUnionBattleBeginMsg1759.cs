/*
 * Protobuf-net contract with a single required int, captureId, at tag 1. It has the same layout as
 * the captureId-only contracts such as CGetEnterDragonCaptureListMsg1730.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSendDragonUnionBattleBeginMsg1759")]
    public class SSendDragonUnionBattleBeginMsg1759 : global::ProtoBuf.IExtensible
    {
        public SSendDragonUnionBattleBeginMsg1759() { }

        private int _captureId;

        /// <summary>
        /// IsRequired keeps captureId 0 on the wire as 08 00. captureId 128 takes two varint bytes:
        /// 08 80 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
