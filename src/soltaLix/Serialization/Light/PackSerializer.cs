/*
 * Packs typed messages into a flat byte array and back. Each message is four header bytes (type,
 * packID, subID, senderOrder) followed by a body that StSerializerLight encodes according to the
 * pack type. Serialize picks the body encoder from the pack's virtual typeID, and Deserialize
 * reads the first byte to choose which pack class to rebuild. A Function pack has no body, so it
 * is exactly four bytes.
 */
using System.Collections.Generic;
using System.Linq;


namespace soltaLix.Serialization.Light
{
	public static class PackSerializer
	{
		static public byte[] Serialize(BasePack basePack)
		{
			List<byte>serializedPack=new List<byte>();
			//build base
			serializedPack.Add((byte)basePack.typeID);
			serializedPack.Add(basePack.packID);
			serializedPack.Add(basePack.subID);
			serializedPack.Add(basePack.senderOrder);

			//custom serialized in here
			if(basePack.typeID==TypeID.Function){}//none data
			else if(basePack.typeID==TypeID.BytePack)
			{serializedPack.AddRange(StSerializerLight.Serialize(((BytePack)basePack).data));}
			else if(basePack.typeID==TypeID.SBytePack)
			{serializedPack.AddRange(StSerializerLight.Serialize(((SBytePack)basePack).data));}
			else if(basePack.typeID==TypeID.BoolPack)
			{serializedPack.AddRange(StSerializerLight.Serialize(((BoolPack)basePack).data));}
			else if(basePack.typeID==TypeID.IntPack)
			{serializedPack.AddRange(StSerializerLight.Serialize(((IntPack)basePack).data));}
			else if(basePack.typeID==TypeID.FloatPack)
			{serializedPack.AddRange(StSerializerLight.Serialize(((FloatPack)basePack).data));}
			else if(basePack.typeID==TypeID.StringPack)
			{serializedPack.AddRange(StSerializerLight.Serialize(((StringPack)basePack).data));}
			////////////////////////////
			return serializedPack.ToArray();
		}
		static public object Deserialize(byte[] dataPack)
		{
			BasePack output=new BasePack();
			// The array must hold at least four bytes, or these indexes throw.
			TypeID type=(TypeID)dataPack[0];
			byte packID=dataPack[1];
			byte subID=dataPack[2];
			byte senderOrder=dataPack[3];

			List<byte>databody=dataPack.ToList();
			// Example: an IntPack with packID 7, subID 0, senderOrder 1 and data [1] serializes to
			// the type byte, then 7, 0, 1, then the four bytes of 1 in the machine's byte order.
			// After the header is removed, those four bytes decode back to [1].
			databody.RemoveRange(0,4);//remove header
			if(type==TypeID.Function){return new FunctionPack(){packID=packID,subID=subID,senderOrder=senderOrder};}//none data
			else if(type==TypeID.BytePack)
			{return new BytePack(){packID=packID,subID=subID,senderOrder=senderOrder,data=databody};}
			else if(type==TypeID.SBytePack)
			{return new SBytePack(){packID=packID,subID=subID,senderOrder=senderOrder,data=StSerializerLight.ToSBytes(databody.ToArray())};}
			else if(type==TypeID.BoolPack)
			{return new BoolPack(){packID=packID,subID=subID,senderOrder=senderOrder,data=StSerializerLight.ToBools(databody.ToArray())};}
			else if(type==TypeID.IntPack)
			{return new IntPack(){packID=packID,subID=subID,senderOrder=senderOrder,data=StSerializerLight.ToInts(databody.ToArray())};}
			else if(type==TypeID.FloatPack)
			{return new FloatPack(){packID=packID,subID=subID,senderOrder=senderOrder,data=StSerializerLight.ToFloats(databody.ToArray())};}
			else if(type==TypeID.StringPack)
			{return new StringPack(){packID=packID,subID=subID,senderOrder=senderOrder,data=StSerializerLight.ToString(databody.ToArray())};}
			// Reached only for a type byte that matches none of the branches. The header is kept
			// and the body is dropped.
			output.packID=packID;output.subID=subID;output.senderOrder=senderOrder;
			return output;
		}
	}

	////////custom pack data////////
	public class BasePack
	{
		public byte packID;
		public byte subID;
		public byte senderOrder;
		/// <summary>
		/// A plain BasePack reports Function, so serializing one writes only the header, and it
		/// reads back as a FunctionPack.
		/// </summary>
		virtual public TypeID typeID{get{return TypeID.Function;}}
	}
	public class FunctionPack : BasePack
	{
		override public TypeID typeID{get{return TypeID.Function;}}
	}
	public class BytePack : BasePack
	{
		public List<byte>data=new List<byte>();
		override public TypeID typeID{get{return TypeID.BytePack;}}
	}
	public class SBytePack : BasePack
	{
		public List<sbyte>data=new List<sbyte>();
		override public TypeID typeID{get{return TypeID.SBytePack;}}
	}
	public class BoolPack : BasePack
	{
		public List<bool>data=new List<bool>();
		override public TypeID typeID{get{return TypeID.BoolPack;}}
	}
	public class IntPack : BasePack
	{
		public List<int>data=new List<int>();
		override public TypeID typeID{get{return TypeID.IntPack;}}
	}
	public class FloatPack : BasePack
	{
		public List<float>data=new List<float>();
		override public TypeID typeID{get{return TypeID.FloatPack;}}
	}
	public class StringPack : BasePack
	{
		/// <summary>
		/// Defaults to empty, so an unset StringPack encodes to no body bytes.
		/// </summary>
		public string data="";
		override public TypeID typeID{get{return TypeID.StringPack;}}
	}
}
