/*
 * Writes UTF-8 text one value per line. Overriding FormatProvider makes TextWriter's numeric
 * overloads use the invariant culture.
 */
using System.IO;
using System.Text;
using System.Globalization;


using System;
using UnityEngine;

public class GameStreamWriter : StreamWriter
{
	private readonly IFormatProvider _formatProvider;

	public GameStreamWriter(Stream stream) : base(stream, Encoding.UTF8)
	{
		_formatProvider = CultureInfo.InvariantCulture;
	}

	public override IFormatProvider FormatProvider {
		get {
			return _formatProvider;
		}
	}

	/// <summary>
	/// Emits x, y, z as three lines, the layout GameStreamReader.ReadVector3 expects.
	/// </summary>
	public void WriteLine(Vector3 vec)
	{
		WriteLine(vec.x);
		WriteLine(vec.y);
		WriteLine(vec.z);
	}
}
