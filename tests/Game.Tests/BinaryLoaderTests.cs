/*
 * Builds little-endian reply buffers byte by byte, feeds them to BinaryLoader and checks each
 * decoded field. Each test calls Clean, then get_header, then get_quest_scores on the same buffer,
 * because the scores follow the header and are read on from where the header read stopped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

// The game keeps its state in statics (the managers, BinaryLoader's cursor, the engine's clock),
// so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BinaryLoaderTests
{
	// Little-endian writers for the reply layout in shared/notes/network.md.
	static void I16(List<byte> b, int v) { b.Add((byte)v); b.Add((byte)(v >> 8)); }
	static void I32(List<byte> b, int v) { I16(b, v); I16(b, v >> 16); }
	/// <summary>
	/// Writes the character count as 16 bits, then UTF-16 bytes with newlines turned into "|"; the
	/// loader gives "Best\nOne" back, so it maps "|" back to a newline.
	/// </summary>
	static void Wide(List<byte> b, string s) { I16(b, s.Length); b.AddRange(Encoding.Unicode.GetBytes(s.Replace("\n", "|"))); }

	/// <summary>
	/// 18 bytes in all: 2 + 4 + 2 + 2 + 4 + 4. The final zero word comes back as pack_update_time.
	/// </summary>
	static List<byte> Header(byte maintenance, byte error, int time, short presents, short requests, int flags)
	{
		var b = new List<byte> { maintenance, error };
		I32(b, time);
		I16(b, presents);
		I16(b, requests);
		I32(b, flags);
		I32(b, 0);
		return b;
	}

	[Fact]
	public void HeaderAndScoreListDecodeFieldByField()
	{
		var b = Header(0, 2, 1500000000, 3, 1, 0x10);
		I32(b, 9000); Wide(b, "Best\nOne"); I16(b, 7);
		I16(b, 2);
		I32(b, 120); Wide(b, "Ann"); I16(b, 4);
		// A negative score, an empty name and 0x1234 check sign, zero-length strings and byte
		// order.
		I32(b, -5); Wide(b, ""); I16(b, 0x1234);
		byte[] buf = b.ToArray();

		BinaryLoader.Clean();
		var header = BinaryLoader.get_header(buf);
		var scores = BinaryLoader.get_quest_scores(buf);

		Assert.Equal(0, header.maintenance.flag);
		Assert.Equal(2, header.error);
		Assert.Equal(1500000000, header.server_time);
		Assert.Equal(3, header.present_count);
		Assert.Equal(1, header.request_count);
		Assert.Equal(0x10, header.flags);
		Assert.Equal(0, header.pack_update_time);
		Assert.Equal(9000, scores.best.highscore);
		Assert.Equal("Best\nOne", scores.best.name);
		Assert.Equal(7, scores.best.avatar);
		Assert.Equal(2, scores.friends.Length);
		Assert.Equal(120, scores.friends[0].highscore);
		Assert.Equal("Ann", scores.friends[0].name);
		Assert.Equal(4, scores.friends[0].avatar);
		Assert.Equal(-5, scores.friends[1].highscore);
		Assert.Equal("", scores.friends[1].name);
		Assert.Equal(0x1234, scores.friends[1].avatar);
	}

	[Fact]
	public void NegativeListCountThrows()
	{
		var b = Header(0, 0, 0, 0, 0, 0);
		I32(b, 1); Wide(b, "A"); I16(b, 0);
		// -1 goes out as FF FF, and get_quest_scores must throw OverflowException on it.
		I16(b, -1);
		byte[] buf = b.ToArray();

		BinaryLoader.Clean();
		BinaryLoader.get_header(buf);
		Assert.Throws<OverflowException>(() => BinaryLoader.get_quest_scores(buf));
	}
}
