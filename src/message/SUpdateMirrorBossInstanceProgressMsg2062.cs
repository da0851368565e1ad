/*
 * Protobuf-net contract with three required integers, mirrorId, currPoint and lastTime, followed
 * by an optional bossId and an optional bossName. SMirrorInstanceBossBornMsg2063 carries the boss
 * fields under the same names, but here they are optional. A message sent without them decodes to
 * a bossId of 0 and an empty bossName.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SUpdateMirrorBossInstanceProgressMsg2062")]
	public class SUpdateMirrorBossInstanceProgressMsg2062 : IExtensible
	{
		private int _mirrorId;
		private int _currPoint;
		private int _lastTime;
		private int _bossId;
		/// <summary>
		/// Starts empty to match DefaultValue(""), so bossName is not sent while it is empty and
		/// reads back as empty when it is absent.
		/// </summary>
		private string _bossName = "";
		private IExtension extensionObject;

		public SUpdateMirrorBossInstanceProgressMsg2062(){}

		[ProtoMember(1, IsRequired = true, Name="mirrorId", DataFormat = DataFormat.TwosComplement)]
		public int mirrorId
		{
			get { return this._mirrorId; }
			set { this._mirrorId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="currPoint", DataFormat = DataFormat.TwosComplement)]
		public int currPoint
		{
			get { return this._currPoint; }
			set { this._currPoint = value; }
		}

		/// <summary>
		/// Written as a plain varint, so a negative lastTime takes ten bytes.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name="lastTime", DataFormat = DataFormat.TwosComplement)]
		public int lastTime
		{
			get { return this._lastTime; }
			set { this._lastTime = value; }
		}

		/// <summary>
		/// Left off the wire when bossId is 0, so a zero value and an absent field decode the same
		/// way.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="bossId", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int bossId
		{
			get { return this._bossId; }
			set { this._bossId = value; }
		}

		[ProtoBuf.ProtoMember(5, IsRequired = false, Name="bossName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string bossName
		{
			get { return this._bossName; }
			set { this._bossName = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
