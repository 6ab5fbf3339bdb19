/*
 * Asks to enter a battle with four int fields, battleType, dockID, nationID and missionID, under
 * tags 1 to 4. Each is a varint left out when 0, and unknown fields are kept in extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_EnterBattle")]
	public partial class Req_EnterBattle : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Any int is accepted without validation. A negative battleType would be written as a
		/// ten-byte varint.
		/// </summary>
		private int _battleType = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleType
		{
			get { return _battleType; }
			set { _battleType = value; }
		}
		private int _dockID = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dockID
		{
			get { return _dockID; }
			set { _dockID = value; }
		}
		private int _nationID = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"nationID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int nationID
		{
			get { return _nationID; }
			set { _nationID = value; }
		}
		private int _missionID = default(int);
		/// <summary>
		/// A missionID of 300 needs two varint bytes, 172 and 2, after key 32, because each varint
		/// byte carries seven bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"missionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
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
