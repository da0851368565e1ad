/*
 * Defines a protobuf-net message carrying two required strings, groupName as field 1 and content
 * as field 2. Each is written as a tag, a length and then its UTF-8 bytes.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CCreateDragonGroup746")]
    public class CCreateDragonGroup746 : IExtensible
    {
        private string _groupName;
        /// <summary>
        /// For example, groupName "ab" encodes as 0A 02 61 62: tag 0x0A is field 1 with wire type
        /// 2, followed by length 2.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"groupName", DataFormat = DataFormat.Default)]
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        private string _content;
        [ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
