/*
 * Carries one required integer, resultCode, under tag 1 as a protobuf message; unknown fields read
 * from the wire are kept in the extension object and written back out.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SReceiveGroupDailyTaskAwardResult860")]
    public partial class SReceiveGroupDailyTaskAwardResult860 : global::ProtoBuf.IExtensible
    {
        public SReceiveGroupDailyTaskAwardResult860() {}
        
        private int _resultCode;
        /// <summary>
        /// Required, so resultCode is always present in the encoded output, even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
