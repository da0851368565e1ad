/*
 * Protobuf-net contract with two required fields, bossId and bossName.
 * SUpdateMirrorBossInstanceProgressMsg2062 uses the same two names, but as optional fields 4 and
 * 5.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SMirrorInstanceBossBornMsg2063")]
	public class SMirrorInstanceBossBornMsg2063 : IExtensible
	{
		private int _bossId;
		/// <summary>
		/// This field has no initializer, so bossName is null until it is assigned. The bossName of
		/// the other contract starts empty instead.
		/// </summary>
		private string _bossName;
		private IExtension extensionObject;

		public SMirrorInstanceBossBornMsg2063(){}

		[ProtoMember(1, IsRequired = true, Name="bossId", DataFormat = DataFormat.TwosComplement)]
		public int bossId
		{
			get { return this._bossId; }
			set { this._bossId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="bossName", DataFormat = DataFormat.Default)]
		public string bossName
		{
			get { return this._bossName; }
			set { this._bossName = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
