/*
 * Starts and stops the module: a module initializer runs InitializeModule between
 * InitLanguageSupport and ReleaseLanguageSupport, and the exit callbacks run lists of encoded
 * function pointers from last to first, then free and empty them. Fields marked
 * FixedAddressValueType keep one address for the whole process. A GCHandle kept in
 * ValueHolderHandle holds one object, which StoreValueHolder sets and GetLockTarget reads back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal enum __scrt_native_startup_state
{
	__scrt_fully_uninitialized,
	__scrt_initialized,
}

internal partial class Module1
{
	[FixedAddressValueType]
	internal static int ModuleUnloadRefCount;

	[FixedAddressValueType]
	internal static bool DefaultDomainInitialized;

	[FixedAddressValueType]
	internal static bool NativeStartupInitialized;

	[FixedAddressValueType]
	internal static bool NativeCrtInitialized;

	[FixedAddressValueType]
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	[FixedAddressValueType]
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	/// <summary>
	/// Encoded bounds of the list _exit_callback runs; ExitListSize drops to 0 once it has run.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* OnExitBegin;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* OnExitEnd;

	[FixedAddressValueType]
	internal static ulong ExitListSize;

	[ModuleInitializer]
	internal unsafe static void InitializeOnLoad()
	{
		LanguageSupport languageSupport;
		InitLanguageSupport(&languageSupport);
		try
		{
			InitializeModule(&languageSupport);
		}
		finally
		{
			// Sits in a finally block, so the language support value is released even when
			// InitializeModule throws.
			ReleaseLanguageSupport(&languageSupport);
		}
	}

	internal unsafe static void InitializeModuleCore(LanguageSupport* o)
	{
		ResetUnloadHandlerCount();
		ResetAppExitFlag();
		ResetLoaderDisabled();
		ResetStartupProgress();
		ResetPendingProgress();
		ResetShutdownProgress();
		ResetCompletedProgress();
		if (NeedsNativeInitialization())
		{
			OnDefaultAppDomainLoadFailed(o);
		}
		_initatexit_app_domain();
		UnloadHandlerCount = 1;
		OnUnloadRegistrationFailed(o);
	}

	internal unsafe static void InitializeDefaultDomain()
	{
		DefaultDomainCallback(null);
		_initatexit_m();
		NativeCrtInitialized = true;
		NativeStartupInitialized = true;
		__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_initialized;
		// Set last, because OnLastModuleUnload runs ExitCallback only when this is true.
		DefaultDomainInitialized = true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldInitDefaultDomain()
	{
		return AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldInitNativeStartup()
	{
		return __scrt_is_safe_for_managed_code();
	}

	internal unsafe static void OnLastModuleUnload()
	{
		if (DefaultDomainInitialized)
		{
			ExitCallback(null);
		}
	}

	internal unsafe static void _app_exit_callback()
	{
		RunExitList(__onexitbegin_app_domain, __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	internal unsafe static void _exit_callback()
	{
		RunExitList(OnExitBegin, OnExitEnd, ref ExitListSize);
	}

	/// <summary>
	/// Begin, end and every entry are kept encoded; the entries run from the last to the first.
	/// </summary>
	internal unsafe static void RunExitList(delegate*<void>* encodedBegin, delegate*<void>* encodedEnd, ref ulong size)
	{
		// A size of 0, as left at the end of a run, makes a repeat call return at once.
		if (size == 0)
		{
			return;
		}
		delegate*<void>* begin = (delegate*<void>*)DecodePointer(encodedBegin);
		delegate*<void>* end = (delegate*<void>*)DecodePointer(encodedEnd);
		// Moves end back one slot before each call. With three entries at begin[0..2], end starts
		// at begin+3 and the loop runs begin[2], then begin[1], then begin[0], skipping null
		// entries. If an entry throws, the loop stops there and the block and size stay as they
		// were.
		while (--end >= begin)
		{
			delegate*<void> function = (delegate*<void>)DecodePointer(*end);
			if (function != null)
			{
				function();
			}
		}
		// The block must come from Marshal.AllocHGlobal.
		Marshal.FreeHGlobal((nint)begin);
		size = 0;
		LeaveInitialization();
	}

	internal unsafe static void StoreValueHolder(object value)
	{
		// An existing handle is retargeted rather than replaced, so only one GCHandle is held at a
		// time.
		ValueType handle = GetValueHolderTarget();
		if (handle != null)
		{
			GCHandle gCHandle = (GCHandle)handle;
			gCHandle.Target = value;
		}
		else
		{
			ValueHolderHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		}
	}

	internal static object GetLockTarget()
	{
		ValueType handle = GetValueHolderTarget();
		return (handle != null) ? ((GCHandle)handle).Target : null;
	}

	/// <summary>
	/// Needs a live handle, since unboxing a null to GCHandle throws. Clearing the field makes the
	/// next StoreValueHolder allocate a new handle.
	/// </summary>
	internal unsafe static void ReleaseValueHolder()
	{
		((GCHandle)GetValueHolderTarget()).Free();
		ValueHolderHandle = null;
	}
}
