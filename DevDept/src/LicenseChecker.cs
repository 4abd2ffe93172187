/*
 * Holds license state and derives the license type from the build mode and license source. When
 * asw.oak() is true, construction starts a timer that runs a few debugger checks: if Windows
 * reports a debugger on the process while no managed debugger is attached, it logs an error and
 * throws. Validation, refresh, reporting, HTTP and metrics work are dispatched by key string
 * through the table from bkg, with this instance in an argument array. The nested async
 * state-machine structs route MoveNext the same way and copy the boxed state back afterward.
 * CollectSystemInfo flattens values from adb into a dictionary with indexed keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using devDept;
using devDept.Diagnostic;
using devDept.Eyeshot;

internal sealed class LicenseChecker
{
	internal LicenseSource Source;

	internal BuildMode Host;

	internal ProductInfo Product;

	internal ProductSettings Settings;

	internal UserRole Telemetry;

	/// <summary>
	/// Static and shared by every instance, so dispose-and-clear of any instance's watchTimer is
	/// serialized across all of them.
	/// </summary>
	private static readonly object timerLock;

	private System.Threading.Timer watchTimer;

	/// <summary>
	/// Starts at 1 and is post-incremented, so the third call to CountWatchTick is the one that
	/// stops the timer.
	/// </summary>
	private int tickCount = 1;

	/// <summary>
	/// Set when the timer is created so the immediate first callback (due time 0) does nothing.
	/// </summary>
	private bool skipFirstTick;

	internal static double ThresholdSecondsA;

	internal static double ThresholdSecondsB;

	internal static double ThresholdSecondsC;

	internal static double ThresholdSecondsD;

	internal bool IsLicensed;

	internal asw.PlatformKind Platform;

	/// <summary>
	/// IntPtr.Zero unless asw.oak() was true at type initialization.
	/// </summary>
	internal static readonly IntPtr CurrentProcessHandle;

	/// <summary>
	/// One static client for all instances; its timeout is the same alo.maa span that PollAsync
	/// waits for.
	/// </summary>
	private static readonly HttpClient client;

	internal LicenseCatalog Catalog;

	internal bool IsEnabled;

	internal DateTime? ExpiresAt;

	private bool inProgress;

	private readonly object syncRoot = new object();

	[DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
	private static extern bool CheckRemoteDebuggerPresent(IntPtr process, ref bool debuggerPresent);

	/// <summary>
	/// Runs once before the type is first used, so the display names below are registered before
	/// any instance exists.
	/// </summary>
	static LicenseChecker()
	{
		timerLock = new object();
		CurrentProcessHandle = (asw.oak() ? Process.GetCurrentProcess().Handle : IntPtr.Zero);
		client = new HttpClient
		{
			Timeout = alo.maa
		};
		// Registers a display name for each licenseType value through EnumExtender; the names come
		// from the string table by numeric key.
		EnumExtender.SetDisplayName(licenseType.None, StringTable.ubd(-570358590));
		EnumExtender.SetDisplayName(licenseType.Trial, StringTable.ubd(-570058721));
		EnumExtender.SetDisplayName(licenseType.Fem, StringTable.ubd(-570058656));
		EnumExtender.SetDisplayName(licenseType.Ultimate, StringTable.ubd(-570058630));
		EnumExtender.SetDisplayName(licenseType.Pro, StringTable.ubd(-570058679));
	}

	public LicenseChecker()
	{
		Logger.Instance.WriteHeader();
		// The watch is started on every construction, but StartDebuggerWatch creates at most one
		// timer per instance.
		StartDebuggerWatch();
	}

	internal licenseType GetLicenseType()
	{
		// A Runtime host always reports Fem, whatever Source holds.
		if (Host == BuildMode.Runtime)
		{
			return licenseType.Fem;
		}
		return GetLicenseTypeFromSource();
	}

	internal licenseType GetLicenseTypeFromSource()
	{
		// Only Pro, Ultimate and Fem map through. Any other source becomes None, so this mapping
		// never yields Trial.
		return Source switch
		{
			LicenseSource.Pro => licenseType.Pro, 
			LicenseSource.Ultimate => licenseType.Ultimate, 
			LicenseSource.Fem => licenseType.Fem, 
			_ => licenseType.None, 
		};
	}

	private void StartDebuggerWatch()
	{
		// With asw.oak() false no timer is created and no debugger check ever runs.
		if (!asw.oak())
		{
			return;
		}
		if (watchTimer == null)
		{
			skipFirstTick = true;
			// Due time 0 fires at once, and that tick is skipped. The period is fixed once per
			// timer: Random.Next excludes its upper bound, so it is 3000 to 29999 ms.
			watchTimer = new System.Threading.Timer(OnWatchTick, null, 0, new Random().Next(3000, 30000));
		}
	}

	private void CountWatchTick()
	{
		// Trace: the first call sees 1 and leaves 2, the second sees 2 and leaves 3, and the third
		// sees 3, fails the test and disposes the timer.
		if (tickCount++ < 3)
		{
			return;
		}
		// Checking for null under the lock makes only one tick dispose the timer, even if
		// callbacks overlap.
		lock (timerLock)
		{
			if (watchTimer != null)
			{
				watchTimer.Dispose();
				watchTimer = null;
			}
		}
	}

	private void OnWatchTick(object state)
	{
		// Consumes the immediate tick caused by due time 0. Later ticks run the check.
		if (skipFirstTick)
		{
			skipFirstTick = false;
			return;
		}
		bool debuggerPresent = false;
		// Queries a fresh handle from Process rather than CurrentProcessHandle.
		CheckRemoteDebuggerPresent(Process.GetCurrentProcess().Handle, ref debuggerPresent);
		// A debugger attached through managed debugging sets Debugger.IsAttached, so only a
		// debugger Windows reports without managed attachment triggers the error.
		if (!Debugger.IsAttached && debuggerPresent)
		{
			string text = StringTable.ubd(-570058668);
			LicenseManager.ajcu(text, TraceLevel.Error, null);
			// Thrown inside the timer callback with no catch here, so it escapes onto the timer's
			// thread-pool thread. CountWatchTick is skipped, and the timer keeps running.
			throw new InvalidProgramException(text);
		}
		CountWatchTick();
	}

	internal static double ParseInvariantDouble(string text)
	{
		// The invariant culture makes "1.5" parse the same on every locale. NumberStyles.Float
		// accepts a sign, a decimal point, an exponent and surrounding whitespace, but no
		// thousands separators. Bad text throws FormatException, and null throws
		// ArgumentNullException.
		return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Each key is added once with IDictionary.Add, so a dictionary that already holds any of these
	/// keys throws ArgumentException.
	/// </summary>
	private static void CollectSystemInfo(IDictionary info)
	{
		// When jne returns a non-empty value, it is stored and the flag entry is "False".
		// Otherwise jnf's value is stored under the same key, with "True".
		if (!string.IsNullOrEmpty(adb.jne()))
		{
			info.Add(StringTable.ubd(-570058139), adb.jne());
			info.Add(StringTable.ubd(-570058593), bool.FalseString);
		}
		else
		{
			info.Add(StringTable.ubd(-570058139), adb.jnf());
			info.Add(StringTable.ubd(-570058593), bool.TrueString);
		}
		info.Add(StringTable.ubd(-570058513), adb.jmp());
		info.Add(StringTable.ubd(-570058503), adb.jng().ToString());
		// Combines two values into one entry, separated by a string from the table.
		info.Add(StringTable.ubd(-570058560), adb.jmf() + StringTable.ubd(-570297144) + adb.jmh());
		info.Add(StringTable.ubd(-570058450), adb.jmm());
		info.Add(StringTable.ubd(-570058439), adb.jmn());
		info.Add(StringTable.ubd(-570058483), adb.jmq());
		info.Add(StringTable.ubd(-570058471), adb.jmu());
		info.Add(StringTable.ubd(-570058394), adb.jmr());
		info.Add(StringTable.ubd(-570058384), adb.jmo());
		info.Add(StringTable.ubd(-570058401), adb.jni());
		// Only the count of this list is used; the per-index values come from four other lists,
		// which each need at least list.Count entries, or indexing throws
		// ArgumentOutOfRangeException.
		List<string> list = adb.jmv();
		if (list != null)
		{
			info.Add(StringTable.ubd(-570058329), list.Count.ToString());
			for (int i = 0; i < list.Count; i++)
			{
				// Keys are a prefix plus the index. With two entries, each prefix yields keys
				// ending in 0 and 1.
				info.Add($"{StringTable.ubd(-570058317)}{i}", adb.jmx()[i]);
				info.Add($"{StringTable.ubd(-570058347)}{i}", adb.jmy()[i]);
				info.Add($"{StringTable.ubd(-570058269)}{i}", adb.jnc()[i]);
				info.Add($"{StringTable.ubd(-570058289)}{i}", adb.jmw()[i]);
			}
		}
		// Used without a null check, so jnh must return a list, and each row must hold at least
		// five strings for indexes 0 to 4.
		List<string[]> list2 = adb.jnh();
		info.Add(StringTable.ubd(-570058288), list2.Count.ToString());
		for (int j = 0; j < list2.Count; j++)
		{
			info.Add($"{StringTable.ubd(-570057163)}{j}", list2[j][0]);
			info.Add($"{StringTable.ubd(-570057205)}{j}", list2[j][1]);
			info.Add($"{StringTable.ubd(-570057191)}{j}", list2[j][2]);
			info.Add($"{StringTable.ubd(-570057114)}{j}", list2[j][3]);
			info.Add($"{StringTable.ubd(-570057102)}{j}", list2[j][4]);
		}
	}

	internal double[] GetMetrics()
	{
		// The method body is looked up in the bkg table by this key. The argument array passes
		// this instance, and the returned object is cast to double[], so the bound code must
		// return that type.
		return (double[])bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "I?9YUQ'@VI", new object[1] { this });
	}

	internal void ApplyMetrics()
	{
		// Same dispatch, but through ajzv, whose result is not used.
		bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().ajzv(bkg.thd(), "]TA>?Q'@Uo", new object[1] { this });
	}

	/// <summary>
	/// Returns the Task produced by the bound code; RunCheckAsync and PollAsync await it.
	/// </summary>
	internal Task DelayAsync(TimeSpan delay)
	{
		return (Task)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "I#sPTQ'@VH", new object[2] { this, delay });
	}

	/// <summary>
	/// Passes the action and timeout in argument positions 1 and 2 after this instance.
	/// </summary>
	private Task RequestWithTimeoutAsync(ProcessAction action, TimeSpan timeout)
	{
		return (Task)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "UQC\\&Q'@VO", new object[3] { this, action, timeout });
	}

	private Task ReadResponseAsync(HttpResponseMessage response, ProcessAction action)
	{
		return (Task)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "s,iM.Q'@W-", new object[3] { this, response, action });
	}

	/// <summary>
	/// The cast requires the bound code to produce a Task of HttpResponseMessage for the given url,
	/// request and timeout.
	/// </summary>
	internal Task<HttpResponseMessage> SendRequestAsync(string url, object request, TimeSpan timeout)
	{
		return (Task<HttpResponseMessage>)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "erc/ZQ'@Vc", new object[4] { this, url, request, timeout });
	}

	internal Task RefreshAsync()
	{
		return (Task)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "6'7@oQ'@WE", new object[1] { this });
	}

	internal Task ReportAsync()
	{
		return (Task)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "a,uRKQ'@WM", new object[1] { this });
	}

	internal Task<(bool, string)> ValidateLicenseAsync()
	{
		// The result tuple pairs a bool with a string.
		return (Task<(bool, string)>)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "W0*:,Q'@W4", new object[1] { this });
	}

	internal bool IsValid()
	{
		return (bool)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "9TbO%Q'@W3", new object[1] { this });
	}

	internal void Refresh()
	{
		bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().ajzv(bkg.thd(), "\\WE#<Q'@Um", new object[1] { this });
	}

	internal void Reset()
	{
		bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().ajzv(bkg.thd(), "Q]RDoQ'@Uk", new object[1] { this });
	}

	internal bool TryGetFlag(bool value, out bool flag)
	{
		object[] array = new object[3] { this, value, null };
		// Slot 2 of the array stands for the out parameter. It starts null, and the bound code
		// must fill it.
		bool result = (bool)bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd().akac(bkg.thd(), "$':@6Q'@Vg", array);
		// Unboxing a null slot to bool throws NullReferenceException, so the flag is valid only if
		// the dispatched call set it.
		flag = (bool)array[2];
		return result;
	}

	private async Task RunCheckAsync()
	{
		// ConfigureAwait(false) lets the continuation run on any thread instead of returning to a
		// captured synchronization context.
		await DelayAsync(alo.lzz).ConfigureAwait(continueOnCapturedContext: false);
	}

	internal async Task PollAsync()
	{
		// Awaits without ConfigureAwait, so the continuation resumes on the caller's captured
		// context if there is one.
		await DelayAsync(alo.maa);
	}

	/// <summary>
	/// Builder.Start runs MoveNext synchronously on the caller's thread until the first incomplete
	/// await. Passing by ref keeps the struct from being copied first.
	/// </summary>
	private static void StartDelay(ref DelayStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	private static void StartRequestWithTimeout(ref RequestWithTimeoutStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	private static void StartReadResponse(ref ReadResponseStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	private static void StartSendRequest(ref SendRequestStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	private static void StartRefresh(ref RefreshStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	private static void StartReport(ref ReportStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	private static void StartValidation(ref ValidationStateMachine machine)
	{
		machine.Builder.Start(ref machine);
	}

	/// <summary>
	/// Backs ValidateLicenseAsync's result type; its builder produces the (bool, string) task.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct ValidationStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder<(bool, string)> Builder;

		public LicenseChecker Owner;

		private TaskAwaiter awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			// The struct is boxed into the array so the bound code can change its fields, such as
			// State and the awaiter.
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "m?*TqQ'@W5", args);
			}
			finally
			{
				// Runs in finally, so changes made to the boxed copy are written back even if the
				// dispatched call throws. Without it, the struct would keep its old State on the
				// next MoveNext.
				this = (ValidationStateMachine)args[0];
			}
		}

		/// <summary>
		/// Forwards to the builder, which keeps the boxed machine so continuations resume the same
		/// instance.
		/// </summary>
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		/// <summary>
		/// Registers the machine as the awaiter's continuation, and the builder then calls MoveNext
		/// when the awaited task finishes.
		/// </summary>
		private static void AwaitOnCompleted(ref TaskAwaiter awaiter, ref ValidationStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}

	/// <summary>
	/// Machine for a delay; Delay carries the requested span into the bound code.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct DelayStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public LicenseChecker Owner;

		public TimeSpan Delay;

		private TaskAwaiter awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "<KNE-Q'@VC", args);
			}
			finally
			{
				this = (DelayStateMachine)args[0];
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		private static void AwaitOnCompleted(ref TaskAwaiter awaiter, ref DelayStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}

	/// <summary>
	/// Holds the URL, request and timeout together with a CancellationTokenSource. It is the only
	/// machine here without an Owner field.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct SendRequestStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder<HttpResponseMessage> Builder;

		public object Request;

		public TimeSpan Timeout;

		public string Url;

		private CancellationTokenSource cancellation;

		private TaskAwaiter<HttpResponseMessage> awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "[?6Z9Q'@Vn", args);
			}
			finally
			{
				this = (SendRequestStateMachine)args[0];
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		private static void AwaitOnCompleted(ref TaskAwaiter<HttpResponseMessage> awaiter, ref SendRequestStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}

	/// <summary>
	/// Has two await-registration helpers with the same signature, both awaiting string results.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct ReadResponseStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public HttpResponseMessage Response;

		public LicenseChecker Owner;

		private TaskAwaiter<string> awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "@$-Y9Q'@W'", args);
			}
			finally
			{
				this = (ReadResponseStateMachine)args[0];
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		private static void AwaitOnCompleted(ref TaskAwaiter<string> awaiter, ref ReadResponseStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}

		private static void AwaitOnCompletedNext(ref TaskAwaiter<string> awaiter, ref ReadResponseStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}

	/// <summary>
	/// Holds an awaiter for an HttpResponseMessage and a plain task awaiter, so it can await a
	/// response and a non-generic task.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct RequestWithTimeoutStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public LicenseChecker Owner;

		public ProcessAction Request;

		public TimeSpan Timeout;

		private TaskAwaiter<HttpResponseMessage> responseAwaiter;

		private TaskAwaiter awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "&Wr9?Q'@W$", args);
			}
			finally
			{
				this = (RequestWithTimeoutStateMachine)args[0];
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		private static void AwaitOnCompleted(ref TaskAwaiter<HttpResponseMessage> awaiter, ref RequestWithTimeoutStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}

		private static void AwaitOnCompletedNext(ref TaskAwaiter awaiter, ref RequestWithTimeoutStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}

	/// <summary>
	/// Same boxing-and-copy-back pattern, with one non-generic awaiter.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct ReportStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public LicenseChecker Owner;

		private TaskAwaiter awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "`fZIJQ'@WJ", args);
			}
			finally
			{
				this = (ReportStateMachine)args[0];
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		private static void AwaitOnCompleted(ref TaskAwaiter awaiter, ref ReportStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}

	/// <summary>
	/// Awaits a string-producing task and a plain task; each has its own awaiter field and
	/// registration helper.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	private struct RefreshStateMachine : IAsyncStateMachine
	{
		public int State;

		public AsyncTaskMethodBuilder Builder;

		public LicenseChecker Owner;

		private TaskAwaiter<string> textAwaiter;

		private TaskAwaiter awaiter;

		void IAsyncStateMachine.MoveNext()
		{
			object[] args = new object[1] { this };
			BindingTable table = bkg.dje_zSSYBNB9JWQJ643R9R8GZ3EXUQU2A9BFZXLXSKZMDTUKWS87WTQQDBV9USZVA_ejd();
			Stream stream = bkg.thd();
			try
			{
				table.ajzv(stream, "/Wl6[Q'@W@", args);
			}
			finally
			{
				// The copy-back must name this struct type; a cast to another machine type would
				// throw InvalidCastException.
				this = (RefreshStateMachine)args[0];
			}
		}

		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			Builder.SetStateMachine(stateMachine);
		}

		private static void AwaitOnCompleted(ref TaskAwaiter<string> awaiter, ref RefreshStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}

		private static void AwaitOnCompletedNext(ref TaskAwaiter awaiter, ref RefreshStateMachine machine)
		{
			machine.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
		}
	}
}
