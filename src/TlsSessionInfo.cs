/*
 * Holds a stream and two MemoryMap.MemoryRange values, one for the client side and one for the
 * server side, which TlsStateFactory fills through plain getters and setters.
 */
using System.IO;

internal sealed class TlsSessionInfo
{
	private MemoryMap.MemoryRange clientParameters;

	private MemoryMap.MemoryRange serverParameters;

	private Stream stream;

	public MemoryMap.MemoryRange GetClientParameters()
	{
		return clientParameters;
	}

	public void SetClientParameters(MemoryMap.MemoryRange value)
	{
		clientParameters = value;
	}

	public MemoryMap.MemoryRange GetServerParameters()
	{
		return serverParameters;
	}

	public void SetServerParameters(MemoryMap.MemoryRange value)
	{
		serverParameters = value;
	}

	public Stream GetStream()
	{
		return stream;
	}

	public void SetStream(Stream value)
	{
		stream = value;
	}
}
