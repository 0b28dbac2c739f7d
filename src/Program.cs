using System;
using System.IO;

namespace FLVmovie{
	/// <summary>
	/// Joins FLV clips into one FLV, each clip's timestamps shifted past the clip before it.
	/// </summary>
	public class Program{
		public static int Main(string[] args){
			if(args.Length < 2){
				Console.Error.WriteLine("usage: FLVmovie OUT.flv CLIP.flv [CLIP.flv ...]");
				return 1;
			}
			using(BinaryWriter bw = new BinaryWriter(File.Create(args[0]))){
				uint offset = 0, last = 0;
				for(int i = 1; i < args.Length; i++){
					using(BinaryReader br = new BinaryReader(File.OpenRead(args[i]))){
						Movie movie = new Movie(br);
						byte[] head = br.ReadBytes(5);
						// Skips the rest of the header and PreviousTagSize0.
						br.ReadBytes((int)movie.ReadBUint32() - 5);
						if(i == 1){
							bw.Write(head);
							Movie.Write32(bw, 9);
							Movie.Write32(bw, 0);
						}
						offset = last;
						while(br.BaseStream.Position < br.BaseStream.Length){
							last = movie.ReadTag(offset, bw);
							Movie.Write32(bw, movie.ReadBUint32());
						}
					}
				}
			}
			return 0;
		}
	}
}
