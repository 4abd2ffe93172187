/*
 * Keeps one ResourceProvider for all threads, created by the first GetProxy call, and a per-thread
 * stream that StreamDecryptor.crp builds from a manifest resource. Each GetProxy call wraps the
 * provider in a new BindingTable, and the call that creates the provider also hands its table to
 * InvokeProxy.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class EmbeddedResources
{
	private static ResourceProvider _provider;

	[ThreadStatic]
	private static Stream _stream;

	public static string GetResourceName()
	{
		return StringTable.ubd(-570297794);
	}

	public static Stream GetResourceStream()
	{
		if (_stream == null)
			_stream = StreamDecryptor.crp(typeof(EmbeddedResources).Assembly.GetManifestResourceStream("4035ab386b3c4ba72b2365bf403eff33"), new byte[128] /* key placeholder */, GetResourceName());
		return _stream;
	}

	internal static void InvokeProxy(BindingTable table)
	{
		GetProxy().ajzv(GetResourceStream(), "/<H'YQ'@W%", new object[] { table });
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static BindingTable GetProxy()
	{
		bool created = false;
		if (_provider == null)
		{
			_provider = new ResourceProvider();
			created = true;
		}
		BindingTable table = new BindingTable(_provider);
		if (created)
			InvokeProxy(table);
		return table;
	}
}
