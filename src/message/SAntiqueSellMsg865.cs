/*
 * Wraps one required integer, result, under tag 1 as a protobuf message; unknown fields from the
 * wire are kept in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SAntiqueSellMsg865")]
    public partial class SAntiqueSellMsg865 : global::ProtoBuf.IExtensible
    {
        public SAntiqueSellMsg865() {}
        
        private int _result;
        /// <summary>
        /// Required, so result is written even when it is 0 and is never left off the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
