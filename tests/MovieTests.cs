using System.IO;
using Xunit;

namespace FLVmovie{
	/// <summary>
	/// Joins small FLV clips built here and checks the shifted timestamps.
	/// </summary>
	public class MovieTests{
		// An FLV header and PreviousTagSize0, then one 1-byte tag per timestamp.
		static byte[] Clip(params uint[] times){
			MemoryStream ms = new MemoryStream();
			ms.Write(new byte[]{70, 76, 86, 1, 5, 0, 0, 0, 9, 0, 0, 0, 0});
			foreach(uint t in times)
				ms.Write(new byte[]{9, 0, 0, 1, (byte)(t >> 16), (byte)(t >> 8), (byte)t, (byte)(t >> 24), 0, 0, 0, 7, 0, 0, 0, 12});
			return ms.ToArray();
		}

		[Fact]
		public void Joins(){
			string a = Path.GetTempFileName(), b = Path.GetTempFileName(), o = Path.GetTempFileName();
			File.WriteAllBytes(a, Clip(0, 0x1000020));
			File.WriteAllBytes(b, Clip(0, 5));
			Assert.Equal(0, Program.Main(new[]{o, a, b}));
			Assert.Equal(Clip(0, 0x1000020, 0x1000020, 0x1000025), File.ReadAllBytes(o));
		}

		[Fact]
		public void ShiftWraps(){
			MemoryStream ms = new MemoryStream();
			Movie movie = new Movie(new BinaryReader(new MemoryStream(Clip(0xFFFFFFF0)[13..])));
			Assert.Equal(0x10u, movie.ReadTag(0x20, new BinaryWriter(ms)));
			Assert.Equal(Clip(0x10)[13..25], ms.ToArray());
		}

		[Fact]
		public void Usage(){
			Assert.Equal(1, Program.Main(new[]{"out.flv"}));
		}
	}
}
