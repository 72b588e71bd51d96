/*
 * Reads a UTF-8 text format that holds one value per line. Each line is parsed with the invariant
 * culture, so values written with a '.' decimal point parse under any device locale. ReadVector3
 * consumes three lines as x, y, z, in C#'s left-to-right argument order.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

using UnityEngine;

public class GameStreamReader : StreamReader
{
	private readonly IFormatProvider _formatProvider;
	public int version = 0;

	public GameStreamReader(Stream stream) : base(stream, Encoding.UTF8)
	{
		_formatProvider = CultureInfo.InvariantCulture;
	}

	public int ReadInt32()
	{
		// At end of stream ReadLine gives null, and Convert returns 0 for a null string instead of
		// throwing.
		return Convert.ToInt32(ReadLine(), _formatProvider);
	}

	public bool ReadBoolean()
	{
		return Convert.ToBoolean(ReadLine(), _formatProvider);
	}

	public byte ReadByte()
	{
		return Convert.ToByte(ReadLine(), _formatProvider);	
	}

	public float ReadSingle()
	{
		return Convert.ToSingle(ReadLine(), _formatProvider);
	}

	public Vector3 ReadVector3()
	{
		return new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
	}
}
