/*
 * Wraps one stored test record and keeps its data in a memory stream, optionally stored
 * Deflate-compressed behind a 12-byte header. Loading by id fills the stream, inflating it when
 * the header's method field says Deflate. Saving writes only after a setter has marked the test
 * dirty, compresses first if ActivateCompressedData was called, and inserts or updates depending
 * on whether the id is 0. The owning session sets SessionId and compression before it calls Save.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.DatabaseInterface;

using ITest = ZALNERO.Common.DatabaseInterface.ITest;
using Syrora.Compress;

namespace ZALNERO.Common.MiaDatabaseNext
{
	using MIA = ZALNERO.Common.MIA2;

	public class Test : EternalMarshalByRefObject, ITest
	{
		private MIA.IMia miaDatabase;
		private readonly MIA.ITest miaTest;
		private MemoryStream dataStream = new MemoryStream();
		private bool isDirty;
		/// <summary>
		/// One shared Deflate compressor serves both directions.
		/// </summary>
		internal static readonly ICompressor Compressor = CompressorFactory.GetCompressor( CompressionMethod.Deflate );
		private bool useCompressedData;

		#region Contructors
		
		internal int SessionId
		{
			get { return miaTest.SessionId; }
			set { miaTest.SessionId = value; }
		}

		/// <summary>
		/// Loads an existing test at once. Id 0 is refused because it stands for an unsaved test.
		/// </summary>
		public Test( MIA.IMia miaDatabase, int testId )
			: this( miaDatabase )
		{
			useCompressedData = false;

			if ( testId == 0 )
			{
				throw new ArgumentException( "An id of 0 is not allowed" );
			}

			miaTest.Id = testId;
			Reload();
		}

		/// <summary>
		/// New unsaved test, with a null name stored as an empty string. isDirty stays false, so
		/// Save writes nothing until Name, TestSettings or Data is set.
		/// </summary>
		public Test( MIA.IMia miaDatabase, string name, int sessionId )
			: this( miaDatabase )
		{
			useCompressedData = false;

			miaTest.Id = 0;
			miaTest.SessionId = sessionId;
			if ( name == null )
			{
				miaTest.TestName = "";
			}
			else
			{
				miaTest.TestName = name;
			}

		}

		private Test( MIA.IMia miaDatabase )
		{
			useCompressedData = false;
			this.miaDatabase = miaDatabase;
			miaTest = miaDatabase.GetTestObject;
		}
		#endregion Contructors

		#region ITest Members
		public string Name
		{
			get { return miaTest.TestName; }
			set
			{
				miaTest.TestName = value;
				isDirty = true;
			}
		}

		public string TestSettings
		{
			get { return miaTest.TestSettings; }
			set
			{
				miaTest.TestSettings = value;
				isDirty = true;
			}
		}

		/// <summary>
		/// The getter returns the live stream, so writing into it does not set isDirty; only
		/// assigning a new stream does. The setter disposes the old stream and requires a
		/// MemoryStream.
		/// </summary>
		public Stream Data
		{
			get { return dataStream; }

			set
			{
				if ( dataStream != null )
				{
					dataStream.Dispose();
				}

				dataStream = (MemoryStream)value;
				isDirty = true;
			}
		}

		/// <summary>
		/// Reads stored data and inflates it when a Deflate header is detected. Existing stream
		/// contents are cleared before the stored data is written.
		/// </summary>
		public void Reload()
		{
			if ( miaTest.Id == 0 )
			{
				// An unsaved test has nothing to read, so the stream is just emptied.
				dataStream.SetLength( 0 );
			}
			else
			{		
				miaTest.Load();

				MemoryStream storedData = new MemoryStream();
				storedData.Write( miaTest.TestData, 0, miaTest.TestData.Length );
				dataStream.SetLength( 0 );

				if ( IsCompressed( storedData ) )
				{
					DecompressWithHeader( storedData, dataStream, Compressor );
				}
				else
				{
					dataStream.Write( miaTest.TestData, 0, miaTest.TestData.Length );
				}
			}

			isDirty = false;
		}

		public void Save()
		{
			if ( !isDirty )
			{
				return;
			}

			// A null settings string is stored as empty.
			if ( miaTest.TestSettings == null )
			{
				miaTest.TestSettings = "";
			}

			if ( useCompressedData )
			{
				MemoryStream compressedStream = new MemoryStream();
				CompressWithHeader( dataStream, compressedStream, Compressor );
				miaTest.TestData = compressedStream.ToArray();
			}
			else
			{
				miaTest.TestData = dataStream.ToArray();
			}

			if ( miaTest.Id == 0 )
			{
				miaTest.SaveNew();
			}
			else
			{
				miaTest.Save();
			}

			isDirty = false;
		}



		#endregion

		#region ICustomProperty Members

		public IEnumerable<string> PropertyNames
		{
			get
			{
				return new string[0];
			}
		}

		public bool PropertyExists( string propertyName )
		{
			return false;
		}

		public Type GetPropertyType( string propertyName )
		{
			return null;
		}

		public object this[string propertyName]
		{
			get
			{
				throw new NotSupportedException( "The property is not supported." );
			}
			set
			{
				throw new NotSupportedException( "The property is not supported." );
			}
		}

		#endregion

		#region Private methods
		/// <summary>
		/// The header is three Int32 values: total length (compressed bytes plus 12), method, and
		/// uncompressed length, followed by the compressed bytes. For example, 100 bytes compressed
		/// to 40 give a header of 52, Deflate, 100, then the 40 bytes.
		/// </summary>
		private static void CompressWithHeader( Stream uncompressedData, Stream outputStream, ICompressor compressor )
		{
			CompressionMethod method = CompressionMethod.Deflate;

			MemoryStream compressedData = new MemoryStream();
			uncompressedData.Position = 0;
			compressor.Compress( uncompressedData, compressedData );
			compressedData.Position = 0;

			BinaryWriter writer = new BinaryWriter( outputStream );
			writer.Write( (int)compressedData.Length + 12 );
			writer.Write( (int)method );
			writer.Write( (int)uncompressedData.Length );

			writer.Write( compressedData.GetBuffer(), 0, (int)compressedData.Length );
		}

		/// <summary>
		/// Trims the input stream to the header's length, checks the method and skips the
		/// uncompressed length. The stream is left at offset 12, where the compressor starts
		/// reading.
		/// </summary>
		private static void DecompressWithHeader( Stream compressedData, Stream outputStream, ICompressor compressor )
		{
			BinaryReader reader = new BinaryReader( compressedData );
			reader.BaseStream.Position = 0;
			int size = reader.ReadInt32();
			if ( size == -1 )
			{
				throw new InvalidDataException( "Compressed length is invalid." );
			}
			compressedData.SetLength( size );

			CompressionMethod method = (CompressionMethod)reader.ReadInt32();
			if ( CompressionMethod.Deflate != method )
			{
				throw new InvalidDataException( "Decompression method is invalid." );
			}

			reader.ReadInt32(); // discarded uncompressed length

			compressor.Decompress( compressedData, outputStream );
		}

		/// <summary>
		/// Decides only by the method field in bytes 4 to 7; the two size fields are read but do
		/// not affect the result. Data under 12 bytes never counts as compressed, and the position
		/// is reset to 0 afterwards.
		/// </summary>
		private static bool IsCompressed( Stream dataStream )
		{
			if ( dataStream.Length < 12 )
			{
				return false;
			}

			BinaryReader reader = new BinaryReader( dataStream );
			reader.BaseStream.Position = 0;

			int size = reader.ReadInt32();
			CompressionMethod method = (CompressionMethod)reader.ReadInt32();
			int uncompressedSize = reader.ReadInt32();

			dataStream.Position = 0;

			if ( method == CompressionMethod.Deflate )
			{
				return true;
			}

			return false;
		}
		#endregion


		#region ITest Members


		public void ActivateCompressedData()
		{
			useCompressedData = true;
		}

		#endregion
	}


}
