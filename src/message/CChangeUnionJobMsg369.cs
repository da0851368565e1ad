/*
 * Pairs a role id with a job value. Both are required int fields, written as varints on every
 * serialize, including zero.
 */
using System;
using ProtoBuf;


namespace message
{
    [Serializable, ProtoContract(Name = @"CChangeUnionJobMsg369")]
    public partial class CChangeUnionJobMsg369 : IExtensible
    {
        public CChangeUnionJobMsg369() {}
        
        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        /// <summary>
        /// Tag 2 follows roleId's tag 1. Swapping the two numbers would make existing peers read
        /// each value into the other field.
        /// </summary>
        private int _job;
        [ProtoMember(2, IsRequired = true, Name=@"job", DataFormat = DataFormat.TwosComplement)]
        public int job
        {
            get { return _job; }
            set { _job = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
