/*
 * Bridges native callers to the managed WebRequests layer. Native std strings become .NET strings
 * through the native GetCString export, and server state (a good flag and a hash) is written to
 * WebRequests.WebRequests static properties. A capability query first checks whether the server is
 * marked good. If it is not, an internet test runs only on every tenth call, and otherwise the
 * query fails at once. The wrapper enum value is then mapped to its WebRequests twin. The TRACE
 * define keeps the Trace.WriteLine call compiled in.
 */
#define TRACE

using std;
using System.Diagnostics;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ManagedUtils;
using WebRequestsWrapper;
using WebRequests;

internal class Module1
{
	/// <summary>
	/// Shared by every caller, and counts only those capability queries made while the server is
	/// not marked good.
	/// </summary>
	internal static int ConnectionCheckCounter;

	/// <summary>
	/// ThisCall hands the string pointer to the native side as its this argument, and the returned
	/// char pointer is read as signed bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity, DllImport("WebRequestsWrapperNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public extern static unsafe sbyte* GetCString(std.basic_string* str);

	internal static unsafe string ToNetString(std.basic_string* str)
	{
		// The string constructor reads bytes up to the first zero byte.
		return new string(GetCString(str));
	}

	internal static void SetServerIsGood([MarshalAs(UnmanagedType.U1)] bool status)
	{
		WebRequests.WebRequests.ServerIsGood = status;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsServerGood()
	{
		return WebRequests.WebRequests.ServerIsGood;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsServerCapabilityAvailable(WebRequestsWrapper.ServerCapabilities c)
	{
		if (!WebRequests.WebRequests.ServerIsGood)
		{
			// 0 on the first call and on every tenth call after it. If the counter wraps past
			// int.MaxValue, the count goes negative and this remainder falls in -9..0.
			int turn = Module1.ConnectionCheckCounter % 10;
			Module1.ConnectionCheckCounter++;
			// For example, counter 0 runs the test, counters 1 to 9 return false untested, and
			// counter 10 tests again.
			if (turn == 0)
			{
				// A passing test leaves ServerIsGood unchanged and only lets this query go on to
				// the capability lookup.
				if (!WebOperations.TryInternetConnection())
				{
					Trace.WriteLine("Server is not good (no internet)");
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		// Each value is mapped by name, not by numeric cast, so the two enums need not share
		// order.
		switch (c)
		{
		case WebRequestsWrapper.ServerCapabilities.GetPoints:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.GetPoints);
		case WebRequestsWrapper.ServerCapabilities.MakeNewPoints:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.MakeNewPoints);
		case WebRequestsWrapper.ServerCapabilities.AddTrackablePoints:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.AddTrackablePoints);
		case WebRequestsWrapper.ServerCapabilities.QueryTrackablePoints:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.QueryTrackablePoints);
		case WebRequestsWrapper.ServerCapabilities.FetchRandomPoints:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.FetchRandomPoints);
		case WebRequestsWrapper.ServerCapabilities.GetParams:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.GetParams);
		case WebRequestsWrapper.ServerCapabilities.GetFunction:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.GetFunction);
		case WebRequestsWrapper.ServerCapabilities.GetPixel:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.GetPixel);
		case WebRequestsWrapper.ServerCapabilities.SetPixel:
			return WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.SetPixel);
		}
		// Values outside the listed cases, such as an out-of-range cast integer, report
		// unavailable.
		return false;
	}
	
	internal unsafe static void SetServerHash(std.basic_string* hash)
	{
		// Replaces any earlier hash on each call.
		WebRequests.WebRequests.Hash = new string(GetCString(hash));
	}
}
