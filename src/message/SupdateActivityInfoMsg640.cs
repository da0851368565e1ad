/*
 * Declares a protobuf-net message carrying a list of ActivityInfo records with required
 * dayExperience and weekExperience values. It has the same fields as SsendSysActivitysMsg639
 * without the two reward-index fields, and weekExperience sits at field number 3.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SupdateActivityInfoMsg640")]
    public class SupdateActivityInfoMsg640 : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<message.ActivityInfo> _activityInfo = new global::System.Collections.Generic.List<message.ActivityInfo>();
        /// <summary>
        /// Items decoded from the wire are added to this existing list, so a reused instance keeps
        /// accumulating records unless it is cleared.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"activityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.ActivityInfo> activityInfo
        {
            get { return _activityInfo; }
        }

        private int _dayExperience;
        /// <summary>
        /// Both values are written even when they are 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dayExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dayExperience
        {
            get { return _dayExperience; }
            set { _dayExperience = value; }
        }
        private int _weekExperience;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"weekExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weekExperience
        {
            get { return _weekExperience; }
            set { _weekExperience = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
