/*
 * Client request to raise a title's level, naming the title by one required varint id. The result
 * message in this set echoes the same titleId back.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 提升称号等级 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CUpTitleLvMsg2420")]
    public class CUpTitleLvMsg2420 : IExtensible
    {
        private int _titleId;
        private IExtension extensionObject;
        
		/*
		  称号ID
		*/		
        [ProtoMember(1, IsRequired=true, Name="titleId", DataFormat=DataFormat.TwosComplement)]
        public int titleId
        {
            get { return _titleId; }
            set { _titleId = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
