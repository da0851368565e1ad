/*
 * Carries a required string groupId under tag 1 and a required integer taskId under tag 2 as a
 * protobuf message, keeping unknown fields in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSendDragonGroupTaskId863")]
    public partial class SSendDragonGroupTaskId863 : global::ProtoBuf.IExtensible
    {
        public SSendDragonGroupTaskId863() {}
        
        /// <summary>
        /// There is no initializer, so groupId is null until it is assigned or read from the wire.
        /// </summary>
        private string _groupId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"groupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        private int _taskId;
        /// <summary>
        /// Required, so taskId is written even when it is 0 rather than being omitted like an
        /// optional field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
