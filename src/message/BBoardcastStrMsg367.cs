/*
 * Carries a list of strings as repeated protobuf field 1, one length-prefixed record per string.
 * The list exists from construction, so readers fill it by appending, and zero messages encode to
 * zero bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"BBoardcastStrMsg367")]
    public partial class BBoardcastStrMsg367 : IExtensible
    {
        public BBoardcastStrMsg367() {}
        
        private readonly List<string> _messages = new List<string>();
        [ProtoMember(1, Name=@"messages", DataFormat = DataFormat.Default)]
        public List<string> messages
        {
            get { return _messages; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
