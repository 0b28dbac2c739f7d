/*
 * Copies one tag at a time from a big-endian stream to a writer and adds an offset to the tag's
 * timestamp. The read and write helpers mirror each other, so every other field keeps its layout
 * byte for byte.
 */
using System.IO;

namespace FLVmovie{
	public class Movie{
		BinaryReader file;
		
		public Movie(BinaryReader br){
			file = br;
		}

		public uint ReadByte(){
			return this.file.ReadByte();
		}
		
		/// <summary>
		/// The first byte read is the most significant, so bytes 01 02 03 give 0x010203.
		/// </summary>
		public uint ReadBUInt24(){
			byte[] byte3 = new byte[3];
			byte3[2] = file.ReadByte();
			byte3[1] = file.ReadByte();
			byte3[0] = file.ReadByte();
			return byte3[0] + ((uint)byte3[1] << 8) + ((uint)byte3[2] << 16);
		}
		
		public uint ReadBUint32(){
			byte[] byte4 = new byte[4];
			byte4[3] = file.ReadByte();
			byte4[2] = file.ReadByte();
			byte4[1] = file.ReadByte();
			byte4[0] = file.ReadByte();
			return byte4[0] + ((uint)byte4[1] << 8) + ((uint)byte4[2] << 16) + ((uint)byte4[3] << 24);
		}

		public uint ReadTag(uint offset, BinaryWriter bw){
			uint type = ReadByte();
			uint dataSize = ReadBUInt24();
			uint timestamp = ReadBUInt24();
			// The fourth timestamp byte supplies the top eight bits. For example, 0x000100
			// followed by 0x01 becomes 0x01000100.
			timestamp = timestamp | (ReadByte()<<24);
			uint streamId = ReadBUInt24();
			byte[] data = file.ReadBytes((int)dataSize);

			timestamp += offset;
			Write8(bw, type);
			Write24(bw, dataSize);
			Write24(bw, timestamp);
			// Write24 keeps only the low 24 bits, so the top byte is written here on its own.
			Write8(bw, timestamp >> 24);
			Write24(bw, streamId);
			bw.Write(data);
			return timestamp;
		}

		/// <summary>
		/// Writes the most significant byte first and drops any bits above 24.
		/// </summary>
		public void Write24(BinaryWriter bw, uint data){
			byte[] byte3 = new byte[3];
			byte3[2] = (byte)(data & 0xFF);
			byte3[1] = (byte)((data >> 8) & 0xFF);
			byte3[0] = (byte)((data >> 16) & 0xFF);
			bw.Write(byte3, 0, 3);
		}
		
		public static void Write32(BinaryWriter bw, uint data){
			byte[] byte4 = new byte[4];
			byte4[3] = (byte)(data & 0xFF);
			byte4[2] = (byte)((data >> 8) & 0xFF);
			byte4[1] = (byte)((data >> 16) & 0xFF);
			byte4[0] = (byte)((data >> 24) & 0xFF);
			bw.Write(byte4, 0, 4);
		}
		
		public void Write8(BinaryWriter bw, uint data){
			bw.Write((byte)data);
		}
}
}
