/*
 * Protobuf-net contract with a required bool result, a required psId and an optional id. In tag
 * order the optional id comes first.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SPolyspiritResultMsg2203")]
	public class SPolyspiritResultMsg2203 : IExtensible
	{
		private int _id;
		private bool _result;
		private int _psId;
		private IExtension extensionObject;

		public SPolyspiritResultMsg2203(){}

		/// <summary>
		/// Optional with a default of 0, so id is not written when it is 0. A decoded message
		/// reports 0 in both cases.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// This bool is required, so it is written as a varint 0 or 1 even when it is false.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name="result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return this._result; }
			set { this._result = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="psId", DataFormat = DataFormat.TwosComplement)]
		public int psId
		{
			get { return this._psId; }
			set { this._psId = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
