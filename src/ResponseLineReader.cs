using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Limilabs.FTP;
using Limilabs.FTP.Client;

internal class ResponseLineReader
{
    const string FirewallHint = "Please make sure that antivirus and firewall software are disabled or configured correctly.";
    readonly __0_0__0 _reader;
    readonly Encoding _encoding;

    public ResponseLineReader(Stream stream, Encoding encoding)
    {
        _encoding = encoding;
        _reader = new __0_0__0(stream);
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
            result = _reader.___();

            if (result == null)
            {
                throw new Exception(_____0._0("0w3PtroaElbIwo5OracGFru7ADizSpnUpa508mwCJ1UroZM3ghPdziMgTNNSFB+3"));
            }
        }
        catch (Exception ex)
        {
            throw new FtpException(ex.Message + _____0._0(""), ex);
        }
        Log.__00(result);
        return result;
    }

    public async Task<string> ReadLineAsync()
    {
        Encoding encoding = _encoding;
        byte[] line = await ReadLineBytesAsync();
        return encoding.GetString(line);
    }

    public async Task<byte[]> ReadLineBytesAsync()
    {
        byte[] array;
        try
        {
            array = await _reader.__00_();
            if (array == null)
            {
                throw new Exception("Tried to read a line. No data received.");
            }
        }
        catch (Exception ex)
        {
            throw new FtpException(ex.Message + " " + FirewallHint, ex);
        }
        Log.__00(array);
        return array;
    }

    public void CopyTo(int count, Stream destination)
    {
        try
        {
            if (Log.Enabled)
            {
                byte[] array = _reader.__00(count);
                Log.__0_(array);
                destination.Write(array, 0, count);
            }
            else
            {
                _reader.__0_(count, destination);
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
                byte[] result = await _reader.__0_0(count);
                Log.__0_(result);
                destination.Write(result, 0, count);
            }
            else
            {
                await _reader.__0__(count, destination);
            }
        }
        catch (Exception ex)
        {
            throw new FtpException(ex.Message + " " + FirewallHint, ex);
        }
    }
}
