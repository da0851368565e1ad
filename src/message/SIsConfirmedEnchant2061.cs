/*
 * Protobuf-net contract with a required bool, result, and two optional fields: the string equipId
 * and a nested EnchantResult message.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SIsConfirmedEnchant2061")]
	public class SIsConfirmedEnchant2061 : IExtensible
	{
		/// <summary>
		/// Starts empty to match DefaultValue(""), so equipId stays off the wire until it is set to
		/// a non-empty value.
		/// </summary>
		private string _equipId = "";
		private EnchantResult _enchantResult;
		private bool _result;
		private IExtension extensionObject;

		public SIsConfirmedEnchant2061(){}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="equipId", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string equipId
		{
			get { return this._equipId; }
			set { this._equipId = value; }
		}

		/// <summary>
		/// Null by default. The nested message is written only when it has been assigned, so
		/// receivers must allow enchantResult to be null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="enchantResult", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public EnchantResult enchantResult
		{
			get { return this._enchantResult; }
			set { this._enchantResult = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return this._result; }
			set { this._result = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
