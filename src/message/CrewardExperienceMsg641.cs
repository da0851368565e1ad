/*
 * Declares a protobuf-net message with a required int type and an optional int rewardIndex. type
 * is always written. rewardIndex is skipped while it is 0 and reads back as 0 when absent.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CrewardExperienceMsg641")]
    public class CrewardExperienceMsg641 : global::ProtoBuf.IExtensible
    {
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _rewardIndex = default;
        /// <summary>
        /// Because 0 is also the default, a sender cannot tell index 0 apart from no index: both
        /// arrive as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rewardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardIndex
        {
            get { return _rewardIndex; }
            set { _rewardIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
