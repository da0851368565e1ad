/*
 * Wraps one required integer, state, under tag 1 as a protobuf message, keeping any unknown wire
 * fields in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CPartyInfoMsg856")]
    public partial class CPartyInfoMsg856 : global::ProtoBuf.IExtensible
    {
        public CPartyInfoMsg856() {}
        
        private int _state;
        /// <summary>
        /// Required, so state is written even when it is 0; the constructor leaves it at 0 until it
        /// is assigned or read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
