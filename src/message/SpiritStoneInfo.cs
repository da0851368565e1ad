/*
 * Groups an optional groupId with a repeated list of SpiritStonePosInfo entries for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SpiritStoneInfo")]
        public class SpiritStoneInfo : IExtensible
        {
                /// <summary>
                /// groupId is not written when it is 0, and it reads back as 0 when absent.
                /// </summary>
                private int _groupId = default(int);
                /// <summary>
                /// Read-only and never null. Each position is written in list order as a
                /// length-prefixed SpiritStonePosInfo under tag 2, and merging into an existing
                /// instance adds to the list.
                /// </summary>
                private readonly List<message.SpiritStonePosInfo> _posInfo = new List<message.SpiritStonePosInfo>();

                [ProtoMember(1, IsRequired = false, Name = @"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValue(default(int))]
                public int groupId
                {
                    get { return _groupId; }
                    set { _groupId = value; }
                }
                [ProtoMember(2, Name = @"posInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<message.SpiritStonePosInfo> posInfo
                {
                    get { return _posInfo; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
