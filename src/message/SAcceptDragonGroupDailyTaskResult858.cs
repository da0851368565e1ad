/*
 * Carries a required integer resultCode under tag 1 and an optional integer taskId under tag 2 in
 * a protobuf message, with unknown fields retained in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SAcceptDragonGroupDailyTaskResult858")]
    public partial class SAcceptDragonGroupDailyTaskResult858 : global::ProtoBuf.IExtensible
    {
        public SAcceptDragonGroupDailyTaskResult858() {}
        
        private int _resultCode;
        /// <summary>
        /// Required, so resultCode is always written, including a value of 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }

        private int _taskId;
        /// <summary>
        /// Optional with default 0: taskId is omitted on write when it is 0, and an absent tag
        /// reads back as 0, so a zero taskId and a missing one look the same to the reader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
