/*
 * Reads FTP control-channel lines and counted data blocks from a stream through a
 * BufferedByteReader, decoding lines with the encoding given at construction. The sync and async
 * methods mirror each other. Every received line is passed to Log, and data blocks are too when
 * Log.Enabled is set. Any failure, including a null line, is rethrown as an FtpException whose
 * message extends the original one and which keeps the original as its inner exception.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Limilabs.FTP;
using Limilabs.FTP.Client;

internal class ResponseLineReader
{
    const string FirewallHint = "Please make sure that antivirus and firewall software are disabled or configured correctly.";
    readonly BufferedByteReader _reader;
    readonly Encoding _encoding;

    public ResponseLineReader(Stream stream, Encoding encoding)
    {
        _encoding = encoding;
        _reader = new BufferedByteReader(stream);
    }

    public string ReadLine()
    {
        return _encoding.GetString(ReadLineBytes());
    }

    public byte[] ReadLineBytes()
    {
        byte[] result;
        try
        {
            result = _reader.ReadLineBytes();

            // A null from the reader means no line was read; throwing here lets the catch below
            // wrap it like any other read failure.
            if (result == null)
            {
                throw new Exception(_____0._0("0w3PtroaElbIwo5OracGFru7ADizSpnUpa508mwCJ1UroZM3ghPdziMgTNNSFB+3"));
            }
        }
        catch (Exception ex)
        {
            throw new FtpException(ex.Message + _____0._0(""), ex);
        }
        Log.ReceivedLine(result);
        return result;
    }

    public async Task<string> ReadLineAsync()
    {
        byte[] line = await ReadLineBytesAsync();
        return _encoding.GetString(line);
    }

    public async Task<byte[]> ReadLineBytesAsync()
    {
        byte[] array;
        try
        {
            array = await _reader.ReadLineBytesAsync();
            if (array == null)
            {
                throw new Exception("Tried to read a line. No data received.");
            }
        }
        catch (Exception ex)
        {
            // Async failures get the firewall hint appended after a space, so the caller sees both
            // the cause and the hint in one message.
            throw new FtpException(ex.Message + " " + FirewallHint, ex);
        }
        Log.ReceivedLine(array);
        return array;
    }

    public void CopyTo(int count, Stream destination)
    {
        try
        {
            // With logging on, the whole block is read into memory so it can be logged before it
            // is written; otherwise bytes are copied straight to destination without that buffer.
            if (Log.Enabled)
            {
                byte[] array = _reader.ReadBytes(count);
                Log.ReceivedData(array);
                destination.Write(array, 0, count);
            }
            else
            {
                _reader.CopyBytesTo(count, destination);
            }
        }
        catch (Exception ex)
        {
            throw new FtpException(ex.Message + _____0._0(""), ex);
        }
    }

    public async Task CopyToAsync(int count, Stream destination)
    {
        try
        {
            if (Log.Enabled)
            {
                byte[] result = await _reader.ReadBytesAsync(count);
                Log.ReceivedData(result);
                // The destination is written synchronously even on this async path.
                destination.Write(result, 0, count);
            }
            else
            {
                await _reader.CopyBytesToAsync(count, destination);
            }
        }
        catch (Exception ex)
        {
            throw new FtpException(ex.Message + " " + FirewallHint, ex);
        }
    }
}
