/*
 * Carries one required string, usr, as a protobuf-net contract; a caller creates it with the
 * parameterless constructor, sets usr, and serializes the whole object as one message.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CQuitLoginQueueMsg610")]
    public partial class CQuitLoginQueueMsg610 : IExtensible
    {
        public CQuitLoginQueueMsg610() { }
		
        private string _usr;
        [ProtoMember(1, IsRequired = true, Name = @"usr", DataFormat = DataFormat.Default)]
        public string usr
        {
            get { return _usr; }
            set { _usr = value; }
        }
  
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
