/*
 * Request message carrying the target dock, the ship class to build and a name, sent as three
 * required protobuf fields numbered 1 to 3.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Req_CreateNewShip")]
    public class Req_CreateNewShip : global::ProtoBuf.IExtensible
    {
        public Req_CreateNewShip() {}
        
		/// <summary>
		/// Required ints are written even when they are 0, so a dock ID of 0 still reaches the
		/// receiver.
		/// </summary>
		private int _dockID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
		private int _targetShipClass;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetShipClass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int targetShipClass
        {
            get { return _targetShipClass; }
            set { _targetShipClass = value; }
        }
		/// <summary>
		/// Unlike the string fields in the replies, this one has no initializer, so it stays null
		/// until a value is assigned, even though it is marked required.
		/// </summary>
		private string _shipName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"shipName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string shipName
        {
            get { return _shipName; }
            set { _shipName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
