/*
 * Carries a single repeated list of integer ids as a protobuf contract message, keeping any
 * unrecognised fields from the wire in an extension object so they survive a read-write round
 * trip.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BDeleteApplyUnionMsg869")]
    public partial class BDeleteApplyUnionMsg869 : global::ProtoBuf.IExtensible
    {
        public BDeleteApplyUnionMsg869() {}
        /// <summary>
        /// The list is created once and has no setter, so deserialization appends decoded values to
        /// this same instance, and reading into a reused message adds to ids already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ids = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ids
        {
            get { return _ids; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
