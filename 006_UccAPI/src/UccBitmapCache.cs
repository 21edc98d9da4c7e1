/*
 * Keeps one decoded Image per image hash, shared across the process under a single lock.
 * GetCachedBitmapFromUciImage writes the image bytes to a temp file named after the hash and the
 * MIME subtype, loads that file with Image.FromFile, and remembers both the file and the image;
 * GetCachedBitmapFromHash only reads what is already cached. Dispose frees every cached image and
 * then deletes the temp files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace UccAPI
{
	public static class UccBitmapCache
	{
		public static void Dispose()
		{
			lock (m_bitmapCacheLock)
			{
				// Images are freed first because Image.FromFile keeps its file open while the
				// image lives, so deleting the files earlier could fail.
				foreach (Image bitmap in m_hashToImageMap.Values)
				{
					bitmap.Dispose();
				}
				foreach (string filename in m_hashToFilenameMap.Values)
				{
					File.Delete( filename );
				}
			}
		}

		public static Image GetCachedBitmapFromUciImage( de.cyteren.integration.uci.java.v30.types.Image img )
		{
			Image result = null;
			// Any failure is swallowed, whether a bad MIME type, a file error or an image that
			// cannot be decoded; the caller then gets null or whatever was already found in the
			// cache.
			try
			{
				string hashVal = img.getHash();
				if (!String.IsNullOrEmpty( hashVal ))
				{
					lock (m_bitmapCacheLock)
					{
						if (!m_hashToImageMap.TryGetValue( hashVal, out result ))
						{
							byte[] data = img.getData();
							if (data != null)
							{
								string mimeType = img.getMimeType();
								if (!String.IsNullOrEmpty( mimeType ))
								{
									int separatorPos = mimeType.LastIndexOf( '/' );
									if (separatorPos != -1)
									{
										// For "image/png" the subtype is "png", which gives a file
										// named "<hash>.png" in the temp folder.
										string imageType = mimeType.Substring( separatorPos + 1 );
										if (!String.IsNullOrEmpty( imageType ))
										{
											string tempPath = Path.GetTempPath();
											string imgFileName =
												Path.Combine( tempPath,
													hashVal + "." + imageType );
											// The hash becomes part of the path, so the write is
											// skipped unless the combined path still lies directly
											// inside the temp folder.
											if (!IsFileInFolder( tempPath, imgFileName ))
												return null;
											MemoryStream ms = new MemoryStream( data );
											using (FileStream fs = File.Create( imgFileName ))
											{
												ms.CopyTo( fs );
											}

											m_hashToFilenameMap[hashVal] = imgFileName;
											result = Image.FromFile( imgFileName );
											m_hashToImageMap[hashVal] = result;
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// ignored
			}

			return result;
		}

		public static Image GetCachedBitmapFromHash( string hashVal )
		{
			Image result = null;
			if (!String.IsNullOrEmpty( hashVal ))
			{
				lock (m_bitmapCacheLock)
				{
					m_hashToImageMap.TryGetValue( hashVal, out result );
				}
			}

			return result;
		}

		private static bool IsFileInFolder( string folder, string fileName )
		{
			string baseFull = Path.GetFullPath( folder ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar );
			string fileFull = Path.GetFullPath( fileName );
			string fileDir = Path.GetDirectoryName( fileFull );
			return fileDir != null
				&& !String.IsNullOrEmpty( Path.GetFileName( fileFull ) )
				&& String.Equals( fileDir.TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ), baseFull, StringComparison.OrdinalIgnoreCase );
		}

		private static Dictionary<string, string> m_hashToFilenameMap = new Dictionary<string, string>();
		private static Dictionary<string, Image> m_hashToImageMap = new Dictionary<string, Image>();
		private static object m_bitmapCacheLock = new object();
	}
}
