/*
 * Collects bytes written through a BinaryWriter into a MemoryStream and returns them all as one
 * array.
 */
using System.IO;
using UnityEngine;

public class ByteArray{
	
	MemoryStream stream;
	BinaryWriter writer;
	
	public ByteArray()
	{
		stream = new MemoryStream();
		writer = new BinaryWriter(stream);
	}
	public void writeByte(byte value)
	{
		writer.Write(value);
	}
	
	public byte[] GetAllBytes(){
		byte[] result=new byte[stream.Length];
		//把指针重新切换到0，否则Read方法读取的就是就为0，MemoryStream会认为已经读完
		stream.Position=0;
		// After this read the position sits at the end again, so later writeByte calls append.
		stream.Read(result,0,result.Length);
		return result;
	}
}
