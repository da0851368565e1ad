/*
 * Defines a protobuf-net message that pairs a required string recordId with a repeated list of
 * RecordMemberDetInfo messages. Undeclared fields are retained in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseRecordDetailMsg944")]
public partial class SResponseRecordDetailMsg944 : global::ProtoBuf.IExtensible {

    private string _recordId;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"recordId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string recordId {
        get { return _recordId; }
        set { _recordId = value; }
    }

    private readonly List<RecordMemberDetInfo> _memberInfo = new List<RecordMemberDetInfo>();

    /// <summary>
    /// Each member is written as a length-delimited field 2 entry. There is no setter, so
    /// deserialized members are added to this list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"memberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<RecordMemberDetInfo> memberInfo {
        get { return _memberInfo; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
