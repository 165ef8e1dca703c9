/*
 * Converts lists of bytes, sbytes, bools, ints and floats, and strings, to raw bytes and back. No
 * length prefixes are written, so each decoder treats the whole array as values of one type.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace soltaLix.Serialization.Light
{
	public static class StSerializerLight
	{
		/// <summary>
		/// Returns the same list, not a copy.
		/// </summary>
		static public List<byte> Serialize(List<byte> data){return data;}
		static public byte[] ToBytes(byte[] data){return data;}

		//SBytes
		static public List<byte> Serialize(List<sbyte> data)
		{
			List<byte>output=new List<byte>();
			// The cast reinterprets the bits, so -1 becomes 255 and back again.
			for(int i=0;i<data.Count;i++) output.Add((byte)data[i]);
			return output;
		}
		static public List<sbyte> ToSBytes(byte[] data)
		{
			List<sbyte>output=new List<sbyte>();
			for(int i=0;i<data.Length;i++) output.Add((sbyte)data[i]);
			return output;
		}
		//Bools
		static public List<byte> Serialize(List<bool> data)
		{
			List<byte>output=new List<byte>();
			// BitConverter writes one byte per bool, so decoding reads one bool per byte, and any
			// nonzero byte reads as true.
			for(int i=0;i<data.Count;i++) output.AddRange(BitConverter.GetBytes(data[i]));
			return output;
		}
		static public List<bool> ToBools(byte[] data)
		{
			List<bool>output=new List<bool>();
			for(int i=0;i<data.Length;i++) output.Add(BitConverter.ToBoolean(data,i));
			return output;
		}

		//Ints
		static public List<byte> Serialize(List<int> data)
		{
			List<byte>output=new List<byte>();
			for(int i=0;i<data.Count;i++) output.AddRange(BitConverter.GetBytes(data[i]));
			return output;
		}
		static public List<int> ToInts(byte[] data)
		{
			int digit=4;List<int>output=new List<int>();
			// Steps four bytes per value. The length must be a multiple of four; otherwise the
			// last ToInt32 call throws.
			for(int i=0;i<data.Length;i+=digit) output.Add(BitConverter.ToInt32(data,i));
			return output;
		}
		//Floats
		static public List<byte> Serialize(List<float> data)
		{
			List<byte>output=new List<byte>();
			for(int i=0;i<data.Count;i++) output.AddRange(BitConverter.GetBytes(data[i]));
			return output;
		}
		static public List<float> ToFloats(byte[] data)
		{
			int digit=4;List<float>output=new List<float>();
			for(int i=0;i<data.Length;i+=digit) output.Add(BitConverter.ToSingle(data,i));
			return output;
		}

		//String
		static public byte[] Serialize(string str){return Encoding.UTF8.GetBytes(str);}
		/// <summary>
		/// Uses UTF-8 in both directions; no terminator or length is stored.
		/// </summary>
		static public string ToString(byte[] bytes){return Encoding.UTF8.GetString(bytes,0,bytes.Length);}
	}
}
