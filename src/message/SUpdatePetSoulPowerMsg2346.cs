/*
 * Server push of an updated combat power for one summoned beast, keyed by its id. Both required
 * varints are always written, and because power is a 32-bit int, values beyond 2,147,483,647
 * cannot be carried; a negative one would take ten bytes.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary>  召唤兽战斗力返回 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SUpdatePetSoulPowerMsg2346")]
    public class SUpdatePetSoulPowerMsg2346 : IExtensible
    {
        private int _petId;
        private int _power;
        private IExtension extensionObject;
        
		/*
		*召唤兽编号
		*/		
        [ProtoMember(1, IsRequired=true, Name="petId", DataFormat=DataFormat.TwosComplement)]
        public int petId
        {
            get { return _petId; }
            set { _petId = value; }
        }
		/*
		*战斗力
		*/		
        [ProtoMember(2, IsRequired=true, Name="power", DataFormat=DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
