/*
 * A protobuf-net reply holding a required int result (field 1) and an optional string goupId
 * (field 2).
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SCreateDragonGroupResult747")]
    public class SCreateDragonGroupResult747 : IExtensible
    {
        private int _result;
        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _goupId = "";
        /// <summary>
        /// goupId is written under tag 0x12 only when it differs from its DefaultValue, which is
        /// also its initial value. A decoded message without field 2 keeps that initial value.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"goupId", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string goupId
        {
            get { return _goupId; }
            set { _goupId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
