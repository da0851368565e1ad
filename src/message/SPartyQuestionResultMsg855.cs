/*
 * Wraps a single required boolean, result, under tag 1 as a protobuf message, with unknown fields
 * kept in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SPartyQuestionResultMsg855")]
    public partial class SPartyQuestionResultMsg855 : global::ProtoBuf.IExtensible
    {
        public SPartyQuestionResultMsg855() {}
        
        private bool _result;
        /// <summary>
        /// Required, so false is written explicitly instead of being left off the wire; the value
        /// is encoded as a varint of 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
