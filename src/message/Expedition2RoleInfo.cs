/*
 * Snapshot of a role as shown in arena records: roleId, name, carrer, power, sex and isFrenzy.
 * protobuf-net writes every member as required, in tag order.
 */
namespace message
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="Expedition2RoleInfo")]
    public class Expedition2RoleInfo : IExtensible
    {
        private int _roleId;
        private string _name;
        private int _carrer;
        /// <summary>
        /// A 32-bit int, so values above 2,147,483,647 cannot be held, and a negative value would
        /// encode as a ten-byte varint.
        /// </summary>
        private int _power;
        /// <summary>
        /// A plain int code whose meaning is agreed between the peers, not defined by this type.
        /// </summary>
        private int _sex;
        /// <summary>
        /// Required bool, always written as 0 or 1.
        /// </summary>
        private bool _isFrenzy;
        private IExtension extensionObject;
        /// <summary>
        /// Tags start at 2 and no member claims tag 1. A field 1 sent by a peer would be kept in
        /// the extension object instead of being bound to a member.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        [ProtoMember(3, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(4, IsRequired=true, Name="carrer", DataFormat=DataFormat.TwosComplement)]
        public int carrer
        {
            get { return _carrer; }
            set { _carrer = value; }
        }
        [ProtoMember(5, IsRequired=true, Name="power", DataFormat=DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        [ProtoMember(6, IsRequired=true, Name="sex", DataFormat=DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        [ProtoMember(7, IsRequired=true, Name="isFrenzy", DataFormat=DataFormat.Default)]
        public bool isFrenzy
        {
            get { return _isFrenzy; }
            set { _isFrenzy = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
