/*
 * Declares a protobuf-net message with a required int typdId, followed by an optional bool
 * isRankData and an optional int camp. typdId is always written. The two optional fields are left
 * out while they hold false and 0, and a reader that misses them keeps those same values.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRequestRankListMsg647")]
    public class CRequestRankListMsg647 : global::ProtoBuf.IExtensible
    {
        private int _typdId;
        /// <summary>
        /// The binary wire format identifies this field only by number 1; the Name string matters
        /// only for schema and contract naming.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"typdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int typdId
        {
            get { return _typdId; }
            set { _typdId = value; }
        }
        private bool _isRankData = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isRankData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isRankData
        {
            get { return _isRankData; }
            set { _isRankData = value; }
        }
        private int _camp = default;
        /// <summary>
        /// On the receiving side, a camp of 0 cannot be told apart from a camp that was never sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int camp
        {
            get { return _camp; }
            set { _camp = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
