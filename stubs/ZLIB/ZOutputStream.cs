// Stand-in for the ZOutputStream class of the zlib port that TalveRa's X3Zip archive was built
// against, which is not to be had here. It hands the work on to System.IO.Compression's
// DeflateStream (raw deflate, the "nowrap" format) and has only the members that Archive.cs calls.
using System;
using System.IO;
using System.IO.Compression;

namespace TalveRa.ZLIB
{
	public class ZOutputStream
	{
		private Stream mOut;
		private DeflateStream mDeflate;
		private MemoryStream mCompressed;
		private long mTotalOut;

		/// <summary>Deflates what is written into Out; level -1 is the default level.</summary>
		public ZOutputStream(Stream Out, int Level, bool NoWrap)
		{
			if (!NoWrap) throw new NotSupportedException("Only raw deflate data is supported.");
			mOut = Out;
			CompressionLevel Compression = Level == 0 ? CompressionLevel.NoCompression :
				(Level > 0 && Level < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal);
			mDeflate = new DeflateStream(new Counter(this), Compression, true);
		}

		/// <summary>Inflates what is written into Out.</summary>
		public ZOutputStream(Stream Out, bool NoWrap)
		{
			if (!NoWrap) throw new NotSupportedException("Only raw deflate data is supported.");
			mOut = Out;
			mCompressed = new MemoryStream();
		}

		/// <summary>The number of bytes given to the output stream so far.</summary>
		public long TotalOut
		{
			get { return mTotalOut; }
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			if (mDeflate != null)
				mDeflate.Write(buffer, offset, count);
			else
				mCompressed.Write(buffer, offset, count);
		}

		public void Flush()
		{
			if (mDeflate != null)
				mDeflate.Flush();
			mOut.Flush();
		}

		/// <summary>Ends the data: the last deflated block, or all inflated data, reaches the output.</summary>
		public void finish()
		{
			if (mDeflate != null)
			{
				mDeflate.Dispose();
				mDeflate = null;
			}
			else if (mCompressed != null)
			{
				mCompressed.Position = 0;
				using (DeflateStream Inflate = new DeflateStream(mCompressed, CompressionMode.Decompress))
					Inflate.CopyTo(new Counter(this));
				mCompressed = null;
			}
			mOut.Flush();
		}

		/// <summary>Passes bytes on to the output stream, counting them, and never closes it.</summary>
		private class Counter : Stream
		{
			private ZOutputStream mOwner;
			public Counter(ZOutputStream Owner) { mOwner = Owner; }
			public override void Write(byte[] buffer, int offset, int count)
			{
				mOwner.mOut.Write(buffer, offset, count);
				mOwner.mTotalOut += count;
			}
			public override void Flush() { mOwner.mOut.Flush(); }
			public override bool CanRead { get { return false; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return true; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
			public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
		}
	}
}
