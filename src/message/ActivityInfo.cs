/*
 * Defines a protobuf-net contract for one activity record, which SsendSysActivitysMsg639 and
 * SupdateActivityInfoMsg640 carry in lists. Field 1 is required and is always written. Fields 2
 * through 6 are optional: each is left off the wire while it equals its DefaultValue, so a reader
 * that gets no such field keeps zero or false. Unknown fields found while reading are kept in the
 * extension object, so they go back out when the object is serialized again.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ActivityInfo")]
    public class ActivityInfo : global::ProtoBuf.IExtensible
    {
        private int _activityId;
        /// <summary>
        /// Written even when zero because IsRequired is true. TwosComplement means a plain varint,
        /// so a value such as 300 takes two bytes, while any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int activityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }
        private int _enterCount = default;
        /// <summary>
        /// Optional, so a value of 0 matches the DefaultValue and is skipped on write. After
        /// reading a message without this field, it keeps its initializer value of 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"enterCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int enterCount
        {
            get { return _enterCount; }
            set { _enterCount = value; }
        }
        private int _getExperience = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"getExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int getExperience
        {
            get { return _getExperience; }
            set { _getExperience = value; }
        }
        private bool _isopen = default;
        /// <summary>
        /// A bool goes on the wire as a varint of 0 or 1, and false matches the default and is
        /// omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"isopen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isopen
        {
            get { return _isopen; }
            set { _isopen = value; }
        }
        private int _isWeekShow = default;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"isWeekShow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isWeekShow
        {
            get { return _isWeekShow; }
            set { _isWeekShow = value; }
        }
        private int _activityType = default;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"activityType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int activityType
        {
            get { return _activityType; }
            set { _activityType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this to reach stored unknown fields. With createIfMissing false it
        /// returns null while nothing is stored; with true it allocates the store in
        /// extensionObject.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
