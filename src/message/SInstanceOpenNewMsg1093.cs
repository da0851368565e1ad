/*
 * Declares a protobuf-net message holding a list of InstanceOpenNewInfo entries, each a required
 * pair of int ids at tags 1 and 2. The list property has no setter, and protobuf-net adds each
 * received entry to the existing list. A message with no entries therefore leaves the list empty,
 * never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SInstanceOpenNewMsg1093")]
            public class SInstanceOpenNewMsg1093 : IExtensible
            {
                  /// <summary>
                  /// Each element is a separate tag-1 sub-message. For ids 3 and 12, one entry is
                  /// four inner bytes plus a two-byte tag and length header, six bytes in all.
                  /// </summary>
                  private readonly System.Collections.Generic.List<InstanceOpenNewInfo> _openInfo = new System.Collections.Generic.List<InstanceOpenNewInfo>();
                [ProtoMember(1, Name=@"openInfo", DataFormat = DataFormat.Default)]
                  public List<InstanceOpenNewInfo> openInfo
                  {
                      get { return _openInfo; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        [Serializable, ProtoContract(Name=@"InstanceOpenNewInfo")]
            public class InstanceOpenNewInfo : IExtensible
            {
                  private int _instanceGroupId;
                /// <summary>
                /// Both ids are required, so each entry writes both values, even when they are 0.
                /// </summary>
                [ProtoMember(1, IsRequired = true, Name=@"instanceGroupId", DataFormat = DataFormat.TwosComplement)]
                  public int instanceGroupId
                  {
                      get { return _instanceGroupId; }
                      set { _instanceGroupId = value; }
                  }
                  private int _instanceId;
                [ProtoMember(2, IsRequired = true, Name=@"instanceId", DataFormat = DataFormat.TwosComplement)]
                  public int instanceId
                  {
                      get { return _instanceId; }
                      set { _instanceId = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
