/*
 * Carries a single activityId, tag 1, for protobuf-net.
 */
using System;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SGeneralActivityInfoMsg20111")]
        public class SGeneralActivityInfoMsg20111 : IExtensible
        {
                /// <summary>
                /// The default(int) initializer only sets the starting value. Because the member is
                /// required, 0 is still written to the wire rather than skipped.
                /// </summary>
                private int _activityId = default(int);

                [ProtoMember(1, IsRequired = true, Name = @"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int activityId
                {
                    get { return _activityId; }
                    set { _activityId = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
