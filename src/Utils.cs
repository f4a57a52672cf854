/*
 * Helpers for binary streams: reading a string stored as an unsigned 32-bit byte length followed
 * by UTF-8 bytes, and copying a set number of bytes through a buffer the caller supplies.
 */
using System;
using System.IO;
using System.Text;

public static class Utils
{
  public static string ReadCustomString(this BinaryReader reader)
  {
    var length = (int)reader.ReadUInt32();
    // ReadBytes can return fewer bytes at end of stream, and only those are decoded.
    var bytes = reader.ReadBytes(length);

    string stringReadResult = Encoding.UTF8.GetString(bytes);

    return stringReadResult;
  }

  public static void CopyToStream(Stream src, Stream dst, byte[] buffer, int numBytes)
  {
    while (numBytes > 0)
    {
      int toRead = Math.Min(buffer.Length, numBytes);
      int wasRead = src.Read(buffer, 0, toRead);
      // The loop stops early when the source ends, so fewer than numBytes may be copied, with no
      // error raised.
      if (wasRead <= 0)
        break;
      dst.Write(buffer, 0, wasRead);
      numBytes -= wasRead;
    }
  } // CopyToStream
}
