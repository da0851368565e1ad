/*
 * Declares a protobuf-net message whose only field is a list of UnionRelationshipInfo entries at
 * tag 1, plus storage for unknown wire fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SUnionRelationshipMsg1091")]
            public class SUnionRelationshipMsg1091 : IExtensible
            {
                  /// <summary>
                  /// Created once and read-only; deserialization appends entries, so reusing an
                  /// instance for a second read keeps the earlier ones as well.
                  /// </summary>
                  private readonly System.Collections.Generic.List<UnionRelationshipInfo> _shipInfos = new System.Collections.Generic.List<UnionRelationshipInfo>();
                [ProtoMember(1, Name=@"shipInfos", DataFormat = DataFormat.Default)]
                  public List<UnionRelationshipInfo> shipInfos
                  {
                      get { return _shipInfos; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
