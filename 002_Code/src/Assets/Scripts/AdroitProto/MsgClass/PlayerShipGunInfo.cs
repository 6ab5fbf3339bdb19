/*
 * Describes one gun entry of a ship as four required protobuf integers, numbered 1 to 4, each
 * written as a varint on every serialization. Instances are collected in the ship-detail reply's
 * gun list.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerShipGunInfo")]
    public class PlayerShipGunInfo : global::ProtoBuf.IExtensible
    {
        public PlayerShipGunInfo() {}
        
		/// <summary>
		/// All four fields are required and have no DefaultValue, so a value of 0 is still sent.
		/// </summary>
		private int _setsID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"setsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setsID
        {
            get { return _setsID; }
            set { _setsID = value; }
        }
		private int _gunNum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gunNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gunNum
        {
            get { return _gunNum; }
            set { _gunNum = value; }
        }
		/// <summary>
		/// bulletA and bulletB are separate fields 3 and 4; swapping their numbers would swap their
		/// values for any peer using the current layout.
		/// </summary>
		private int _bulletA;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bulletA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bulletA
        {
            get { return _bulletA; }
            set { _bulletA = value; }
        }
		private int _bulletB;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bulletB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bulletB
        {
            get { return _bulletB; }
            set { _bulletB = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
