/*
 * Builds a TlsSessionInfo from an SslStream by reading non-public members through
 * ReflectionHelper, with member names supplied by Messages.amh. GetSessionInfo probes two fields
 * in turn to choose among three member layouts. Each builder then walks from a context object to a
 * client object and a server object, reads two IntPtr fields from each into a
 * MemoryMap.MemoryRange, and stores the stream it finds alongside them.
 */
using System;
using System.IO;
using System.Net.Security;

internal static class TlsStateFactory
{
	private static TlsSessionInfo GetSessionInfo(SslStream sslStream)
	{
		// The first field that holds a value decides the layout; when neither field does, the
		// context field is read directly.
		object state = ReflectionHelper.GetFieldValue(sslStream, Messages.amh(970801347));
		if (state != null)
		{
			return CreateFromState(state);
		}
		state = ReflectionHelper.GetFieldValue(sslStream, Messages.amh(970801363));
		if (state != null)
		{
			// This path looks the field up again from sslStream instead of reusing state.
			return CreateFromLegacyState(sslStream);
		}
		return CreateFromContext(sslStream);
	}

	private static TlsSessionInfo CreateFromState(object state)
	{
		// Here the context and the stream come from properties of the state object, and the
		// client, server and range fields use their own names.
		object context = ReflectionHelper.GetPropertyValue(state, Messages.amh(970801379));
		object client = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(context, Messages.amh(970801389)), Messages.amh(970801285));
		object server = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(context, Messages.amh(970801303)), Messages.amh(970801285));
		TlsSessionInfo info = new TlsSessionInfo();
		info.SetStream((Stream)ReflectionHelper.GetPropertyValue(state, Messages.amh(970801325)));
		// The IntPtr casts unbox the field values, so each of these fields must be found and must
		// hold a value.
		info.SetClientParameters(new MemoryMap.MemoryRange
		{
			aag = (IntPtr)ReflectionHelper.GetFieldValue(client, Messages.amh(970801219)),
			aah = (IntPtr)ReflectionHelper.GetFieldValue(client, Messages.amh(970801228))
		});
		info.SetServerParameters(new MemoryMap.MemoryRange
		{
			aag = (IntPtr)ReflectionHelper.GetFieldValue(server, Messages.amh(970801219)),
			aah = (IntPtr)ReflectionHelper.GetFieldValue(server, Messages.amh(970801228))
		});
		return info;
	}

	private static TlsSessionInfo CreateFromLegacyState(SslStream sslStream)
	{
		// Uses the same member names as CreateFromContext; only the route to the context differs.
		object context = ReflectionHelper.GetPropertyValue(ReflectionHelper.GetFieldValue(sslStream, Messages.amh(970801363)), Messages.amh(970801379));
		object client = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(context, Messages.amh(970801245)), Messages.amh(970801285));
		object server = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(context, Messages.amh(970801270)), Messages.amh(970801285));
		TlsSessionInfo info = new TlsSessionInfo();
		info.SetStream((Stream)ReflectionHelper.GetFieldValue(sslStream, Messages.amh(970801165)));
		info.SetClientParameters(new MemoryMap.MemoryRange
		{
			aag = (IntPtr)ReflectionHelper.GetFieldValue(client, Messages.amh(970801186)),
			aah = (IntPtr)ReflectionHelper.GetFieldValue(client, Messages.amh(970801196))
		});
		info.SetServerParameters(new MemoryMap.MemoryRange
		{
			aag = (IntPtr)ReflectionHelper.GetFieldValue(server, Messages.amh(970801186)),
			aah = (IntPtr)ReflectionHelper.GetFieldValue(server, Messages.amh(970801196))
		});
		return info;
	}

	private static TlsSessionInfo CreateFromContext(SslStream sslStream)
	{
		object context = ReflectionHelper.GetFieldValue(sslStream, Messages.amh(970801214));
		object client = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(context, Messages.amh(970801245)), Messages.amh(970801285));
		object server = ReflectionHelper.GetFieldValue(ReflectionHelper.GetFieldValue(context, Messages.amh(970801270)), Messages.amh(970801285));
		TlsSessionInfo info = new TlsSessionInfo();
		// The stream is read from the SslStream itself, not from the context.
		info.SetStream((Stream)ReflectionHelper.GetFieldValue(sslStream, Messages.amh(970801165)));
		info.SetClientParameters(new MemoryMap.MemoryRange
		{
			aag = (IntPtr)ReflectionHelper.GetFieldValue(client, Messages.amh(970801186)),
			aah = (IntPtr)ReflectionHelper.GetFieldValue(client, Messages.amh(970801196))
		});
		info.SetServerParameters(new MemoryMap.MemoryRange
		{
			aag = (IntPtr)ReflectionHelper.GetFieldValue(server, Messages.amh(970801186)),
			aah = (IntPtr)ReflectionHelper.GetFieldValue(server, Messages.amh(970801196))
		});
		return info;
	}
}
