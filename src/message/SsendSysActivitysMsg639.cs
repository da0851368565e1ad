/*
 * Declares a protobuf-net message carrying a list of ActivityInfo records plus day and week
 * values: a required dayExperience, an int list dayRewardIndex, a required weekExperience and a
 * required weekRewardIndex. Each ActivityInfo is written as its own length-prefixed embedded
 * message under field 1, one per list item. Its first two fields match SupdateActivityInfoMsg640,
 * but weekExperience sits at field 4 here and at field 3 there. Reading one message with the
 * other's contract would therefore mix up fields 3 and 4.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SsendSysActivitysMsg639")]
    public class SsendSysActivitysMsg639 : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<message.ActivityInfo> _activityInfo = new global::System.Collections.Generic.List<message.ActivityInfo>();
        /// <summary>
        /// The list is created with the object and filled in place. An empty list writes no field 1
        /// at all, and decoded records are appended to whatever it already holds.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"activityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.ActivityInfo> activityInfo
        {
            get { return _activityInfo; }
        }

        private int _dayExperience;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dayExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dayExperience
        {
            get { return _dayExperience; }
            set { _dayExperience = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _dayRewardIndex = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// dayRewardIndex is a list of ints, while weekRewardIndex is a single required int. Each
        /// list item goes out with its own tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"dayRewardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> dayRewardIndex
        {
            get { return _dayRewardIndex; }
        }

        private int _weekExperience;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"weekExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weekExperience
        {
            get { return _weekExperience; }
            set { _weekExperience = value; }
        }
        private int _weekRewardIndex;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"weekRewardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weekRewardIndex
        {
            get { return _weekRewardIndex; }
            set { _weekRewardIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
