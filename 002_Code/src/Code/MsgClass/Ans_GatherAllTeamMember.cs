/*
 * Protobuf-net message with a required battleType in field 1 and two optional integers, nationID
 * and missionID, in fields 2 and 3. Both optional fields default to -1, so an untouched instance
 * serializes only field 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GatherAllTeamMember")]
	public partial class Ans_GatherAllTeamMember : global::ProtoBuf.IExtensible
	{
		
		private int _battleType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battleType
		{
			get { return _battleType; }
			set { _battleType = value; }
		}
		/// <summary>
		/// The initializer must match DefaultValue. The serializer omits -1, and a reader that gets
		/// no field 2 keeps -1 only because of this initializer. Under TwosComplement a written -1
		/// would cost ten varint bytes.
		/// </summary>
		private int _nationID = (int)-1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nationID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)-1)]
		public int nationID
		{
			get { return _nationID; }
			set { _nationID = value; }
		}
		private int _missionID = (int)-1;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"missionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)-1)]
		public int missionID
		{
			get { return _missionID; }
			set { _missionID = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
