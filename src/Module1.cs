/*
 * Connects native, C++-style objects to managed MapInfo types. Each native object here is one
 * 64-bit slot. Depending on the helper, that slot holds a GCHandle to a managed object, a native
 * string pointer or a native interface pointer. The handle helpers allocate, retarget, copy and
 * free those GCHandles. The string helpers wrap the NStr imports, and the Deref methods check
 * interface pointers for zero before use. Enum mappers translate distance units, column types and
 * geometry types, and the Allocate methods size raw arrays behind an overflow guard. The rest
 * drives module load and unload through a shared reference count, exit callbacks and an
 * initialization-depth counter.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;
using MapInfo.Data;
using MapInfo.Geometry;

internal partial class Module1
{
	/// <summary>
	/// Set to 1 with Interlocked.Exchange by OnAppDomainUnload, so the unload body runs once until
	/// ResetAppExitFlag sets this back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int AppExitFlag;

	/// <summary>
	/// Cleared to Progress.NoProgress by ResetPendingProgress; no other method shown here writes
	/// it.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress PendingProgress;

	/// <summary>
	/// Cleared to Progress.NoProgress by ResetCompletedProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress CompletedProgress;

	/// <summary>
	/// OnAppDomainUnload does nothing while this is 0, so the unload path only runs once something
	/// has made it non-zero; ResetUnloadHandlerCount zeroes it.
	/// </summary>
	[FixedAddressValueType]
	internal static int UnloadHandlerCount;

	/// <summary>
	/// Read by IsLoaderDisabled and cleared by ResetLoaderDisabled.
	/// </summary>
	[FixedAddressValueType]
	internal static bool LoaderDisabled;

	/// <summary>
	/// Cleared to Progress.NoProgress by ResetStartupProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress StartupProgress;

	/// <summary>
	/// Cleared to Progress.NoProgress by ResetShutdownProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress ShutdownProgress;

	/// <summary>
	/// Set to the same encoded pointer as __onexitbegin_app_domain by _initatexit_app_domain, so
	/// the AppDomain exit list starts with no entries.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value read by GetValueHolderTarget; a null value means no holder, and
	/// SetValueHolder clears it before storing a new one.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* ValueHolderHandle;

	/// <summary>
	/// Nesting counter for EnterInitialization and LeaveInitialization. It is restarted at 0
	/// whenever a new holder object is created, and the holder is released when the counter falls
	/// back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int InitDepth;

	/// <summary>
	/// Capacity of the AppDomain exit list in entries. _initatexit_app_domain sets it to 32, which
	/// matches its 256-byte block at 8 bytes per function pointer.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the AppDomain exit list. _initatexit_app_domain stores it only after passing it
	/// through EncodePointer, so it must go through DecodePointer before any dereference.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// The kernel32 pair used by the exit-list setup. EncodePointer scrambles a pointer value and
	/// DecodePointer reverses it in the same process.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// The NStr imports form the native string API behind CNString. A CNString slot stores the
	/// NativeStringData pointer that NStrAlloc, NStrCopy or NStrAllocANSI_N returns, and NStrFree
	/// releases it.
	/// </summary>
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int NStrGetLength(NativeStringData* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NStrUnlockEx(NativeStringData* p0, int p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* NStrLock(NativeStringData** p0, int p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NStrUnlock(NativeStringData* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NStrFree(NativeStringData* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeStringData* NStrAlloc(char* p0, int p1);

	/// <summary>
	/// Cdecl imports of C runtime and C++ support routines. The string, formatting and allocation
	/// helpers below call them directly.
	/// </summary>
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NativeSizedRelease(void* p0, ulong p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void NativeTextHandler(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int iswspace(ushort p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe double wcstod(char* p0, char** p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeStringData* NStrAllocANSI_N(sbyte* p0, int p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _vscwprintf(char* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int _vsnwprintf(char* p0, ulong p1, char* p2, sbyte* p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe NativeStringData* NStrAllocN(char* p0, int p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _wcsicmp(char* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void _wsplitpath(char* p0, char* p1, char* p2, char* p3, char* p4);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int _wcsnicmp(char* p0, char* p1, ulong p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// Native allocation used by every Allocate method for nonzero blocks under 4096 bytes.
	/// </summary>
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(ulong p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe NativeStringData* NStrCopy(NativeStringData* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern unsafe void* LocalFree(void* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void _cexit();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void abort();

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception_context();

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[DllImport("Module1Native", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	/// <summary>
	/// Initializes an empty string by storing NStrAlloc(null, 0) in the slot. The result is not
	/// checked for null here, unlike InitStringFromWide.
	/// </summary>
	internal unsafe static CNString* InitString(CNString* o)
	{
		*(long*)o = (long)NStrAlloc(null, 0);
		return o;
	}

	/// <summary>
	/// Releases the native string held in the slot. The slot keeps its old value afterwards, so the
	/// string must not be freed twice or read again.
	/// </summary>
	internal unsafe static void FreeString(CNString* o)
	{
		NStrFree((NativeStringData*)(*(long*)o));
	}

	/// <summary>
	/// Allocates a native string from a wide C string and stores it in the slot before the null
	/// check. On failure the slot holds zero and a fixed error code goes to _com_issue_error.
	/// </summary>
	internal unsafe static CNString* InitStringFromWide(CNString* o, char* psz)
	{
		NativeStringData* i = NStrAlloc(psz, 0);
		*(long*)o = (long)i;
		if (i == null)
		{
			_com_issue_error(-2147024882);
		}
		return o;
	}

	/// <summary>
	/// Returns 1 when the two handle targets differ according to Equals, else 0. Because Equals is
	/// called on the left target, a null left target throws NullReferenceException. Use
	/// IsNullObject first when a slot may be empty.
	/// </summary>
	internal unsafe static int ObjectsNotEqual(CMObject* o, CMObject* r)
	{
		object obj = GetHandleTarget((NativeHandle*)o);
		object obj2 = GetHandleTarget((NativeHandle*)r);
		return (!obj.Equals(obj2)) ? 1 : 0;
	}

	/// <summary>
	/// Gives a fresh CMObject a GCHandle that points at null. Every later Get, Set or Copy on the
	/// slot needs this to have run first.
	/// </summary>
	internal unsafe static CMObject* InitObject(CMObject* o)
	{
		AllocHandle((NativeHandle*)o);
		return o;
	}

	/// <summary>
	/// Copy-constructs o from r. o gets its own new GCHandle to r's target, so freeing one handle
	/// leaves the other valid.
	/// </summary>
	[SpecialName]
	internal unsafe static CMObject* CopyObject(CMObject* o, CMObject* r)
	{
		CopyHandle((NativeHandle*)o, (NativeHandle*)r);
		return o;
	}

	/// <summary>
	/// Assignment reuses o's existing GCHandle and only changes its target. No handle is allocated
	/// or freed, so o must already hold a live handle.
	/// </summary>
	internal unsafe static CMObject* AssignObject(CMObject* o, CMObject* r)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		gCHandle.Target = GetHandleTarget((NativeHandle*)r);
		return o;
	}

	/// <summary>
	/// Mirror of ObjectsNotEqual. Returns 1 when Equals reports the targets equal, with the same
	/// null-left precondition.
	/// </summary>
	internal unsafe static int ObjectsEqual(CMObject* o, CMObject* r)
	{
		object obj = GetHandleTarget((NativeHandle*)o);
		object obj2 = GetHandleTarget((NativeHandle*)r);
		return obj.Equals(obj2) ? 1 : 0;
	}

	/// <summary>
	/// Returns 1 when the slot's GCHandle currently targets null, such as right after InitObject.
	/// </summary>
	internal unsafe static int IsNullObject(CMObject* o)
	{
		return (GetHandleTarget((NativeHandle*)o) == null) ? 1 : 0;
	}

	/// <summary>
	/// Reads the 64-bit slot as a GCHandle IntPtr and returns its target. A zero slot, as left by
	/// FreeHandle, is not a valid handle here.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static object GetHandleTarget(NativeHandle* o)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		return gCHandle.Target;
	}

	/// <summary>
	/// Retargets the existing handle in place and returns the same slot pointer so calls can be
	/// chained.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static NativeHandle* SetHandleTarget(NativeHandle* o, object t)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		gCHandle.Target = t;
		return o;
	}

	/// <summary>
	/// Frees the GCHandle and then zeroes the slot, so a freed slot reads as zero rather than as a
	/// dangling handle value.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHandle(NativeHandle* o)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		gCHandle.Free();
		*(long*)o = 0;
	}

	/// <summary>
	/// Reads r's handle and allocates a second, independent normal GCHandle to the same target for
	/// o. Whatever o held before is overwritten, not freed, so o should be uninitialized.
	/// </summary>
	[SpecialName]
	internal unsafe static NativeHandle* CopyHandle(NativeHandle* o, NativeHandle* r)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)r));
		*(long*)o = (long)GCHandle.ToIntPtr(GCHandle.Alloc(gCHandle.Target));
		return o;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and writes its IntPtr into the slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static NativeHandle* AllocHandle(NativeHandle* o)
	{
		*(long*)o = (long)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return o;
	}

	internal unsafe static void InitVisibleRange(CMVisibleRange* o, MXT.eVisibleRangeType type)
	{
	}

	/// <summary>
	/// The Destroy wrappers for geometries, layers, maps, line widths and group layers all
	/// reinterpret the pointer as CMObject and share DestroyObject.
	/// </summary>
	internal unsafe static void DestroyFeatureGeometry(CMFeatureGeometry* o)
	{
		DestroyObject((CMObject*)o);
	}

	internal unsafe static void DestroyMapLayer(CMIMapLayer* o)
	{
		DestroyObject((CMObject*)o);
	}

	internal unsafe static void DestroyMap(CMMap* o)
	{
		DestroyObject((CMObject*)o);
	}

	/// <summary>
	/// Leaves o unchanged and returns it; r is never read.
	/// </summary>
	[SpecialName]
	internal unsafe static MXT.IMException* AssignException(MXT.IMException* o, MXT.IMException* r)
	{
		return o;
	}

	/// <summary>
	/// Same shape as AssignException: o is returned untouched and r is ignored.
	/// </summary>
	[SpecialName]
	internal unsafe static NCC.IRefCount* AssignRefCount(NCC.IRefCount* o, NCC.IRefCount* r)
	{
		return o;
	}

	/// <summary>
	/// Maps the native distance unit to the managed one. Any value not listed falls back to
	/// DistanceUnit.Meter, so an unknown native unit is silently treated as meters.
	/// </summary>
	internal static DistanceUnit GetDistanceUnit(MXT.eDistanceUnit unit)
	{
		return unit switch
		{
			MXT.eDistanceUnit.miUNITCENTIMETER => DistanceUnit.Centimeter, 
			MXT.eDistanceUnit.miUNITCHAIN => DistanceUnit.Chain, 
			MXT.eDistanceUnit.miUNITDEGREE => DistanceUnit.Degree, 
			MXT.eDistanceUnit.miUNITFOOT => DistanceUnit.Foot, 
			MXT.eDistanceUnit.miUNITINCH => DistanceUnit.Inch, 
			MXT.eDistanceUnit.miUNITKILOMETERS => DistanceUnit.Kilometer, 
			MXT.eDistanceUnit.miUNITLINK => DistanceUnit.Link, 
			MXT.eDistanceUnit.miUNITMETER => DistanceUnit.Meter, 
			MXT.eDistanceUnit.miUNITMILE => DistanceUnit.Mile, 
			MXT.eDistanceUnit.miUNITMILLIMETER => DistanceUnit.Millimeter, 
			MXT.eDistanceUnit.miUNITNAUTICALMILE => DistanceUnit.NauticalMile, 
			MXT.eDistanceUnit.miUNITROD => DistanceUnit.Rod, 
			MXT.eDistanceUnit.miUNITSURVEYFOOT => DistanceUnit.SurveyFoot, 
			MXT.eDistanceUnit.miUNITYARD => DistanceUnit.Yard, 
			_ => DistanceUnit.Meter, 
		};
	}

	/// <summary>
	/// Inverse of GetDistanceUnit for the fourteen listed units, so each of them round-trips.
	/// Anything else also becomes miUNITMETER.
	/// </summary>
	internal static MXT.eDistanceUnit GetmxtDistanceUnit(DistanceUnit unit)
	{
		switch (unit)
		{
		case DistanceUnit.Mile:
			return MXT.eDistanceUnit.miUNITMILE;
		case DistanceUnit.Kilometer:
			return MXT.eDistanceUnit.miUNITKILOMETERS;
		case DistanceUnit.Inch:
			return MXT.eDistanceUnit.miUNITINCH;
		case DistanceUnit.Foot:
			return MXT.eDistanceUnit.miUNITFOOT;
		case DistanceUnit.Yard:
			return MXT.eDistanceUnit.miUNITYARD;
		case DistanceUnit.Millimeter:
			return MXT.eDistanceUnit.miUNITMILLIMETER;
		case DistanceUnit.Centimeter:
			return MXT.eDistanceUnit.miUNITCENTIMETER;
		case DistanceUnit.Meter:
			return MXT.eDistanceUnit.miUNITMETER;
		case DistanceUnit.SurveyFoot:
			return MXT.eDistanceUnit.miUNITSURVEYFOOT;
		case DistanceUnit.NauticalMile:
			return MXT.eDistanceUnit.miUNITNAUTICALMILE;
		case DistanceUnit.Degree:
			return MXT.eDistanceUnit.miUNITDEGREE;
		case DistanceUnit.Link:
			return MXT.eDistanceUnit.miUNITLINK;
		case DistanceUnit.Chain:
			return MXT.eDistanceUnit.miUNITCHAIN;
		case DistanceUnit.Rod:
			return MXT.eDistanceUnit.miUNITROD;
		default:
			return MXT.eDistanceUnit.miUNITMETER;
		}
	}

	/// <summary>
	/// Translates managed column types one to one. An unlisted MIDbType falls back to MXT_CHAR
	/// rather than MXT_NONE, because NONE is mapped only when passed explicitly.
	/// </summary>
	internal static MXT.eDataType GetmxtDataType(MIDbType dbType)
	{
		switch (dbType)
		{
		case MIDbType.CHAR:
			return MXT.eDataType.MXT_CHAR;
		case MIDbType.SMALLINT:
			return MXT.eDataType.MXT_SMALLINT;
		case MIDbType.INTEGER:
			return MXT.eDataType.MXT_INTEGER;
		case MIDbType.DECIMAL:
			return MXT.eDataType.MXT_DECIMAL;
		case MIDbType.FLOAT:
			return MXT.eDataType.MXT_FLOAT;
		case MIDbType.SMALLFLOAT:
			return MXT.eDataType.MXT_SMALLFLOAT;
		case MIDbType.LOGICAL:
			return MXT.eDataType.MXT_LOGICAL;
		case MIDbType.VARCHAR:
			return MXT.eDataType.MXT_VARCHAR;
		case MIDbType.VARBINARY:
			return MXT.eDataType.MXT_VARBINARY;
		case MIDbType.DATETIME:
			return MXT.eDataType.MXT_DATETIME;
		case MIDbType.GUID:
			return MXT.eDataType.MXT_GUID;
		case MIDbType.OBJECT:
			return MXT.eDataType.MXT_OBJECT;
		case MIDbType.SERIAL:
			return MXT.eDataType.MXT_SERIAL;
		case MIDbType.GEOMETRY:
			return MXT.eDataType.MXT_GEOMETRY;
		case MIDbType.NONE:
			return MXT.eDataType.MXT_NONE;
		case MIDbType.BINARY:
			return MXT.eDataType.MXT_BINARY;
		case MIDbType.NUMERIC:
			return MXT.eDataType.MXT_NUMERIC;
		default:
			return MXT.eDataType.MXT_CHAR;
		}
	}

	/// <summary>
	/// Maps the fifteen listed geometry types by name. Any other value falls back to
	/// GeometryTypeCubicSpline.
	/// </summary>
	internal static MXT.eGeometryType GetmxtGeometryType(GeometryType gType)
	{
		switch (gType)
		{
		case GeometryType.Collection:
			return MXT.eGeometryType.GeometryTypeCollection;
		case GeometryType.CubicSpline:
			return MXT.eGeometryType.GeometryTypeCubicSpline;
		case GeometryType.Ellipse:
			return MXT.eGeometryType.GeometryTypeEllipse;
		case GeometryType.Line:
			return MXT.eGeometryType.GeometryTypeLine;
		case GeometryType.LineString:
			return MXT.eGeometryType.GeometryTypeLineString;
		case GeometryType.MultiPoint:
			return MXT.eGeometryType.GeometryTypeMultiPoint;
		case GeometryType.MultiPolygon:
			return MXT.eGeometryType.GeometryTypeMultiPolygon;
		case GeometryType.Point:
			return MXT.eGeometryType.GeometryTypePoint;
		case GeometryType.Polygon:
			return MXT.eGeometryType.GeometryTypePolygon;
		case GeometryType.Region:
			return MXT.eGeometryType.GeometryTypeRegion;
		case GeometryType.Text:
			return MXT.eGeometryType.GeometryTypeText;
		case GeometryType.Arc:
			return MXT.eGeometryType.GeometryTypeArc;
		case GeometryType.Curve:
			return MXT.eGeometryType.GeometryTypeCurve;
		case GeometryType.Rectangle:
			return MXT.eGeometryType.GeometryTypeRectangle;
		case GeometryType.RoundedRectangle:
			return MXT.eGeometryType.GeometryTypeRoundedRectangle;
		default:
			return MXT.eGeometryType.GeometryTypeCubicSpline;
		}
	}

	/// <summary>
	/// Wraps a new line-width object, built by NewLineWidth from the given width, in a normal
	/// GCHandle. DestroyLineWidth is the matching release.
	/// </summary>
	internal unsafe static CMLineWidth* InitLineWidth(CMLineWidth* o, double dLineWidth)
	{
		*(long*)o = (long)GCHandle.ToIntPtr(GCHandle.Alloc(NewLineWidth(dLineWidth)));
		return o;
	}

	internal unsafe static void DestroyLineWidth(CMLineWidth* o)
	{
		DestroyObject((CMObject*)o);
	}

	/// <summary>
	/// Forwards the native string slot to IsFileOpenAsTableInternal. The U1 marshaling returns the
	/// bool as a single byte to native callers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFileOpenAsTable(CNString* nsTabFileName)
	{
		return IsFileOpenAsTableInternal(nsTabFileName);
	}

	internal unsafe static void CloseFileTable(CNString* nsTabFileName)
	{
		CloseFileTableInternal(nsTabFileName);
	}

	/// <summary>
	/// Passes the same address as both the storage and the allocator, so the block is expected to
	/// start with the storage part.
	/// </summary>
	internal unsafe static void ReleaseBlock16Six(NativeBlock16Six* o)
	{
		TidyElement40Storage((std.Element40Storage*)o, (std.Element40Alloc*)o);
	}

	internal unsafe static void DestroyGroupLayer(CMGroupLayer* o)
	{
		DestroyObject((CMObject*)o);
	}

	/// <summary>
	/// Like ReleaseBlock16Six but for 48-byte elements, with one address used as both storage and
	/// allocator.
	/// </summary>
	internal unsafe static void ReleaseBlock16One(NativeBlock16One* o)
	{
		TidyElement48Storage((std.Element48Storage*)o, (std.Element48Alloc*)o);
	}

	internal unsafe static void DestroyFeatureLayer(CMFeatureLayer* o)
	{
		DestroyObject((CMObject*)o);
	}

	/// <summary>
	/// Reads the stored interface pointer. Zero sends a fixed error code to _com_issue_error before
	/// the cast, so callers never get a silently null interface without that call first. All the
	/// Deref methods below repeat this exact check.
	/// </summary>
	internal unsafe static MXT.IMMap* DerefMapPtr(IMMapPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMMap*)num;
	}

	internal unsafe static MXT.IMIMapLayer* DerefMapLayerPtr(IMIMapLayerPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMIMapLayer*)num;
	}

	internal unsafe static MXT.IMLabelLayerData* DerefLabelLayerDataPtr(IMLabelLayerDataPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMLabelLayerData*)num;
	}

	internal unsafe static MXT.IMValueRenderTheme* DerefValueRenderThemePtr(IMValueRenderThemePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMValueRenderTheme*)num;
	}

	internal unsafe static MXT.IMClassRenderTheme* DerefClassRenderThemePtr(IMClassRenderThemePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMClassRenderTheme*)num;
	}

	internal unsafe static MXT.IMFeatureStyleOverrides* DerefFeatureStyleOverridesPtr(IMFeatureStyleOverridesPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMFeatureStyleOverrides*)num;
	}

	/// <summary>
	/// Same zero check as DerefMapPtr, applied to the feature-layer interface pointer.
	/// </summary>
	internal unsafe static MXT.IMFeatureLayer* DerefFeatureLayerPtr(IMFeatureLayerPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMFeatureLayer*)num;
	}

	internal unsafe static MXT.IMTable* DerefTablePtr(IMTablePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMTable*)num;
	}

	internal unsafe static MXT.IMRing* DerefRingPtr(IMRingPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMRing*)num;
	}

	internal unsafe static MXT.IMLineString* DerefLineStringPtr(IMLineStringPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMLineString*)num;
	}

	internal unsafe static MXT.IMCoordSys* DerefCoordSysPtr(IMCoordSysPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMCoordSys*)num;
	}

	internal unsafe static MXT.IMColumns* DerefColumnsPtr(IMColumnsPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMColumns*)num;
	}

	/// <summary>
	/// Same zero check, for the feature interface pointer.
	/// </summary>
	internal unsafe static MXT.IMFeature* DerefFeaturePtr(IMFeaturePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMFeature*)num;
	}

	internal unsafe static MXT.IMBasePointStyle* DerefBasePointStylePtr(IMBasePointStylePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMBasePointStyle*)num;
	}

	internal unsafe static MXT.IMAreaStyle* DerefAreaStylePtr(IMAreaStylePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMAreaStyle*)num;
	}

	internal unsafe static MXT.IMCompositeStyle* DerefCompositeStylePtr(IMCompositeStylePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMCompositeStyle*)num;
	}

	internal unsafe static MXT.IMSimpleLineStyle* DerefSimpleLineStylePtr(IMSimpleLineStylePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMSimpleLineStyle*)num;
	}

	internal unsafe static MXT.IMFeatureGeometry* DerefFeatureGeometryPtr(IMFeatureGeometryPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMFeatureGeometry*)num;
	}

	/// <summary>
	/// Same zero check, for the field interface pointer.
	/// </summary>
	internal unsafe static MXT.IMField* DerefFieldPtr(IMFieldPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMField*)num;
	}

	internal unsafe static MXT.IMStyle* DerefStylePtr(IMStylePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMStyle*)num;
	}

	internal unsafe static MXT.IMVisibleRange* DerefVisibleRangePtr(IMVisibleRangePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMVisibleRange*)num;
	}

	internal unsafe static MXT.IMGraphics* DerefGraphicsPtr(IMGraphicsPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMGraphics*)num;
	}

	internal unsafe static MXT.IMFieldArray* DerefFieldArrayPtr(IMFieldArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMFieldArray*)num;
	}

	internal unsafe static MXT.IMLineStringArray* DerefLineStringArrayPtr(IMLineStringArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMLineStringArray*)num;
	}

	internal unsafe static MXT.IMFeatureGeometryArray* DerefFeatureGeometryArrayPtr(IMFeatureGeometryArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMFeatureGeometryArray*)num;
	}

	internal unsafe static MXT.IDPointArray* DerefPointArrayPtr(IDPointArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IDPointArray*)num;
	}

	/// <summary>
	/// Forwards the string vector block to TidyStringVector.
	/// </summary>
	internal unsafe static void ReleaseStringVector(NativeBlock24Twelve* o)
	{
		TidyStringVector(o);
	}

	internal unsafe static MXT.IColorRefArray* DerefColorRefArrayPtr(IColorRefArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IColorRefArray*)num;
	}

	internal unsafe static MXT.INStringArray* DerefStringArrayPtr(INStringArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.INStringArray*)num;
	}

	internal unsafe static MXT.IDoubleArray* DerefDoubleArrayPtr(IDoubleArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IDoubleArray*)num;
	}

	internal unsafe static MXT.IMTextStyle* DerefTextStylePtr(IMTextStylePtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMTextStyle*)num;
	}

	internal unsafe static MXT.IMRingArray* DerefRingArrayPtr(IMRingArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMRingArray*)num;
	}

	internal unsafe static MXT.IMCurveArray* DerefCurveArrayPtr(IMCurveArrayPtr* o)
	{
		ulong num = (ulong)(*(long*)o);
		if (num == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MXT.IMCurveArray*)num;
	}

	/// <summary>
	/// The To*Allocator methods only reinterpret the block address as its allocator type. No memory
	/// is read or moved.
	/// </summary>
	internal unsafe static std.FieldPtrVectorAlloc* ToFieldPtrAllocator(NativeBlock24Nine* o)
	{
		return (std.FieldPtrVectorAlloc*)o;
	}

	internal unsafe static std.LineStringPtrVectorAlloc* ToLineStringPtrAllocator(NativeBlock24Ten* o)
	{
		return (std.LineStringPtrVectorAlloc*)o;
	}

	internal unsafe static std.RingPtrVectorAlloc* ToRingPtrAllocator(NativeBlock24Eleven* o)
	{
		return (std.RingPtrVectorAlloc*)o;
	}

	internal unsafe static std.InterfacePtrVectorAlloc* ToInterfacePtrAllocator(NativeBlock24Six* o)
	{
		return (std.InterfacePtrVectorAlloc*)o;
	}

	internal unsafe static std.FeatureGeometryPtrVectorAlloc* ToFeatureGeometryPtrAllocator(NativeBlock24Eight* o)
	{
		return (std.FeatureGeometryPtrVectorAlloc*)o;
	}

	internal unsafe static std.FeaturePtrVectorAlloc* ToFeaturePtrAllocator(NativeBlock24Seven* o)
	{
		return (std.FeaturePtrVectorAlloc*)o;
	}

	internal unsafe static std.StringVectorAlloc* ToStringAllocator(NativeBlock24Twelve* o)
	{
		return (std.StringVectorAlloc*)o;
	}

	internal unsafe static std.UIntVectorAlloc* ToUIntAllocator(NativeBlock24Fifteen* o)
	{
		return (std.UIntVectorAlloc*)o;
	}

	internal unsafe static void DestroyUIntRange(NativeBlock24Fifteen* o, uint* _First, uint* _Last)
	{
	}

	internal unsafe static std.DoubleVectorAlloc* ToDoubleAllocator(NativeBlock24Fourteen* o)
	{
		return (std.DoubleVectorAlloc*)o;
	}

	internal unsafe static void DestroyDoubleRange(NativeBlock24Fourteen* o, double* _First, double* _Last)
	{
	}

	internal unsafe static std.PointVectorAlloc* ToPointAllocator(NativeBlock24Thirteen* o)
	{
		return (std.PointVectorAlloc*)o;
	}

	internal unsafe static void DestroyPointRange(NativeBlock24Thirteen* o, WS.DPOINT* _First, WS.DPOINT* _Last)
	{
	}

	internal unsafe static std.Element48* AllocateElement48(std.Element48Alloc* o, ulong _Count)
	{
		if (_Count > 384307168202282325L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 48;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (std.Element48*)result;
	}

	internal unsafe static std.Element40* AllocateElement40(std.Element40Alloc* o, ulong _Count)
	{
		if (_Count > 461168601842738790L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 40;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (std.Element40*)result;
	}

	/// <summary>
	/// Pointer-sized elements of 8 bytes. The limit 2305843009213693951 equals ulong.MaxValue / 8,
	/// and 512 pointers fill exactly 4096 bytes, the first count that takes the large-block path.
	/// </summary>
	internal unsafe static IMFieldPtr* AllocateFieldPtrs(std.FieldPtrVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (IMFieldPtr*)result;
	}

	internal unsafe static IMLineStringPtr* AllocateLineStringPtrs(std.LineStringPtrVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (IMLineStringPtr*)result;
	}

	internal unsafe static IMRingPtr* AllocateRingPtrs(std.RingPtrVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (IMRingPtr*)result;
	}

	/// <summary>
	/// Same 8-byte sizing rule applies here. A zero count yields null rather than a zero-length
	/// block.
	/// </summary>
	internal unsafe static InterfacePtr* AllocateInterfacePtrs(std.InterfacePtrVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (InterfacePtr*)result;
	}

	internal unsafe static IMFeatureGeometryPtr* AllocateFeatureGeometryPtrs(std.FeatureGeometryPtrVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (IMFeatureGeometryPtr*)result;
	}

	internal unsafe static IMFeaturePtr* AllocateFeaturePtrs(std.FeaturePtrVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (IMFeaturePtr*)result;
	}

	/// <summary>
	/// Strings are stored as 8-byte CNString slots, so this uses the same limit and thresholds as
	/// the pointer allocators. The slots come back uninitialized.
	/// </summary>
	internal unsafe static CNString* AllocateStrings(std.StringVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (CNString*)result;
	}

	/// <summary>
	/// 4-byte elements, so the limit is ulong.MaxValue / 4 rounded down. 1024 values make 4096
	/// bytes, the first count sent to AllocateLargeBlock.
	/// </summary>
	internal unsafe static uint* AllocateUInts(std.UIntVectorAlloc* o, ulong _Count)
	{
		if (_Count > 4611686018427387903L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 4;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (uint*)result;
	}

	/// <summary>
	/// 8-byte doubles, with the same limit and 512-element threshold as the pointer allocators.
	/// </summary>
	internal unsafe static double* AllocateDoubles(std.DoubleVectorAlloc* o, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 8;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (double*)result;
	}

	internal unsafe static WS.DPOINT* AllocatePoints(std.PointVectorAlloc* o, ulong _Count)
	{
		if (_Count > 1152921504606846975L)
		{
			ThrowBadAlloc();
		}
		ulong num = _Count * 16;
		void* result;
		if (num >= 4096)
		{
			result = AllocateLargeBlock(num);
		}
		else
		{
			if (num != 0)
			{
				result = @new(num);
			}
			else
			{
				result = null;
			}
		}
		return (WS.DPOINT*)result;
	}

	/// <summary>
	/// Reinterprets the string value as its container base and orphans it through OrphanContainer.
	/// </summary>
	internal unsafe static void ReleaseWideStringValue(std.WideStringValue* o)
	{
		OrphanContainer((std.ContainerBase*)o);
	}

	internal unsafe static void ReleaseBlock24Four(NativeBlock24Four* o)
	{
	}

	/// <summary>
	/// Hands the list's size holder to DestroyListAllocator as its allocator.
	/// </summary>
	internal unsafe static void ReleaseListSize(std.ListSizeHolder* o)
	{
		DestroyListAllocator((std.ListAllocator*)o);
	}

	internal unsafe static void delete(void* A_0, void* A_1, CppImplementationDetails.__clr_placement_new_t A_2)
	{
	}

	/// <summary>
	/// Builds the string from a narrow C string, passing -1 as the length argument, and stores the
	/// result before the null check, like InitStringFromWide.
	/// </summary>
	internal unsafe static CNString* InitStringFromAnsi(CNString* o, sbyte* psz)
	{
		NativeStringData* i = NStrAllocANSI_N(psz, -1);
		*(long*)o = (long)i;
		if (i == null)
		{
			_com_issue_error(-2147024882);
		}
		return o;
	}

	/// <summary>
	/// Formats in two passes with the same argList. _vscwprintf first counts the characters the
	/// output needs, excluding the terminator. NStrLock then provides a buffer for that many
	/// characters, and _vsnwprintf writes at most val + 1 characters, including the terminator. For
	/// example, output "x=12" gives val 4 and a write limit of 5. NStrUnlock must follow the write.
	/// </summary>
	internal unsafe static void FormatString(CNString* o, char* pszFormat, sbyte* argList)
	{
		int val = _vscwprintf(pszFormat, argList);
		char* ptr = NStrLock((NativeStringData**)o, val);
		if (ptr == null)
		{
			_com_issue_error(-2147024882);
		}
		_vsnwprintf(ptr, (ulong)(val + 1), pszFormat, argList);
		NStrUnlock((NativeStringData*)(*(long*)o));
	}

	/// <summary>
	/// Passes the stored slot value directly to _wcsicmp as a wide-character pointer. The result is
	/// negative, zero or positive in the usual C ordering, ignoring case.
	/// </summary>
	internal unsafe static int CompareStringNoCase(CNString* o, char* psz)
	{
		return _wcsicmp((char*)(*(long*)o), psz);
	}

	/// <summary>
	/// True only when NStrGetLength reports zero characters for the stored string.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringEmpty(CNString* o)
	{
		return NStrGetLength((NativeStringData*)(*(long*)o)) == 0;
	}

	/// <summary>
	/// The pointer comparison skips self-assignment, which would otherwise free the source before
	/// copying it. The old string is freed before the copy, so a failed copy leaves the slot at
	/// zero.
	/// </summary>
	internal unsafe static CNString* AssignString(CNString* o, CNString* src)
	{
		if (src != o)
		{
			NStrFree((NativeStringData*)(*(long*)o));
			NativeStringData* i = NStrCopy((NativeStringData*)(*(long*)src));
			*(long*)o = (long)i;
			if (i == null)
			{
				_com_issue_error(-2147024882);
			}
		}
		return o;
	}

	/// <summary>
	/// Copy-constructs from src without freeing anything, so o must not already own a string.
	/// </summary>
	[SpecialName]
	internal unsafe static CNString* InitStringCopy(CNString* o, CNString* src)
	{
		NativeStringData* i = NStrCopy((NativeStringData*)(*(long*)src));
		*(long*)o = (long)i;
		if (i == null)
		{
			_com_issue_error(-2147024882);
		}
		return o;
	}

	/// <summary>
	/// Carries both the exception that failed the load and the one raised during cleanup.
	/// nestedException may be null when a non-Exception object was thrown.
	/// </summary>
	internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadError(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadErrorWithInner(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the module uninitializer's handler list. OnUnloadRegistrationFailed uses
	/// this to register OnAppDomainUnload.
	/// </summary>
	internal static void RegisterUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// True only when __scrt_native_dllmain_reason is greater than 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1;
	}

	/// <summary>
	/// Always returns 0.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int DefaultDomainCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Native setup is still needed in two cases. The default domain should be initialized but is
	/// not yet. Or native startup should run, has not run, and the startup state is still fully
	/// uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool NeedsNativeInitialization()
	{
		return (ShouldInitDefaultDomain() && !DefaultDomainInitialized) || (ShouldInitNativeStartup() && !NativeStartupInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_fully_uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLoaderDisabled()
	{
		return LoaderDisabled;
	}

	internal static void ResetUnloadHandlerCount()
	{
		UnloadHandlerCount = 0;
	}

	internal static void ResetAppExitFlag()
	{
		AppExitFlag = 0;
	}

	internal static void ResetLoaderDisabled()
	{
		LoaderDisabled = false;
	}

	internal static void ResetStartupProgress()
	{
		StartupProgress = Progress.NoProgress;
	}

	internal static void ResetPendingProgress()
	{
		PendingProgress = Progress.NoProgress;
	}

	internal static void ResetShutdownProgress()
	{
		ShutdownProgress = Progress.NoProgress;
	}

	internal static void ResetCompletedProgress()
	{
		CompletedProgress = Progress.NoProgress;
	}

	/// <summary>
	/// Sets the error message first, so if InitializeDefaultDomain throws, InitializeModule reports
	/// this specific text.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void OnDefaultAppDomainLoadFailed(LanguageSupport* o)
	{
		SetErrorMessage((ErrorMessageHandle*)o, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	/// <summary>
	/// Same ordering rule: the message is recorded before registering OnAppDomainUnload, so a
	/// failing registration is reported with this text.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void OnUnloadRegistrationFailed(LanguageSupport* o)
	{
		SetErrorMessage((ErrorMessageHandle*)o, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializer(OnAppDomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback, then marks the default domain uninitialized. _cexit runs only when
	/// the native runtime was initialized, and afterwards the startup state returns to fully
	/// uninitialized so NeedsNativeInitialization reports true again. Always returns 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int ExitCallback(void* cookie)
	{
		_exit_callback();
		DefaultDomainInitialized = false;
		if (NativeCrtInitialized)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_fully_uninitialized;
			NativeCrtInitialized = false;
		}
		NativeStartupInitialized = false;
		return 0;
	}

	/// <summary>
	/// Two gates apply. A zero UnloadHandlerCount skips everything. Otherwise only the caller that
	/// flips AppExitFlag from 0 to 1 proceeds, so concurrent or repeated unload events run the exit
	/// callback once. The module count is decremented before the callback, and OnLastModuleUnload
	/// runs only when this call brought the count to zero.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload(object sender, EventArgs e)
	{
		if (UnloadHandlerCount != 0 && Interlocked.Exchange(ref AppExitFlag, 1) == 0)
		{
			bool lastModule = Interlocked.Decrement(ref ModuleUnloadRefCount) == 0;
			RunAppExitCallback();
			if (lastModule)
			{
				OnLastModuleUnload();
			}
		}
	}

	/// <summary>
	/// Undoes the increment made in InitializeModule. Any failure during this cleanup is rethrown
	/// as a nested load error that keeps the original cause.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupAfterLoadFailure(LanguageSupport* o, Exception innerException)
	{
		try
		{
			bool lastModule = Interlocked.Decrement(ref ModuleUnloadRefCount) == 0;
			RunAppExitCallback();
			if (lastModule)
			{
				OnLastModuleUnload();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedLoadError(innerException, ex);
		}
		catch
		{
			ThrowNestedLoadError(innerException, null);
		}
	}

	/// <summary>
	/// Creates the error-message handle, with a null target, that InitializeModule and the failure
	/// handlers write into. ReleaseLanguageSupport frees it.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* InitLanguageSupport(LanguageSupport* o)
	{
		AllocErrorHandle((ErrorMessageHandle*)o);
		return o;
	}

	[SecurityCritical]
	internal unsafe static void ReleaseLanguageSupport(LanguageSupport* o)
	{
		FreeErrorHandle((ErrorMessageHandle*)o);
	}

	/// <summary>
	/// Records a default error message, then increments ModuleUnloadRefCount inside an empty-try
	/// finally block. Code in a finally block is not interrupted by a thread abort, so flag
	/// reliably tells whether the increment happened. On any failure, cleanup decrements the count
	/// only when flag is set. The error is then rethrown as ModuleLoadException with the latest
	/// message, which InitializeModuleCore's steps may have replaced.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeModule(LanguageSupport* o)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetErrorMessage((ErrorMessageHandle*)o, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ModuleUnloadRefCount);
				flag = true;
			}
			InitializeModuleCore(o);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				CleanupAfterLoadFailure(o, ex);
			}
			ThrowModuleLoadErrorWithInner(GetErrorMessage((ErrorMessageHandle*)o), ex);
		}
		catch
		{
			if (flag)
			{
				CleanupAfterLoadFailure(o, null);
			}
			ThrowModuleLoadErrorWithInner(GetErrorMessage((ErrorMessageHandle*)o), null);
		}
	}

	/// <summary>
	/// Returns the current message string held by the handle. The cast succeeds only while the
	/// target is a string or null.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetErrorMessage(ErrorMessageHandle* o)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ErrorMessageHandle* SetErrorMessage(ErrorMessageHandle* o, string t)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		gCHandle.Target = t;
		return o;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeErrorHandle(ErrorMessageHandle* o)
	{
		GCHandle gCHandle = GCHandle.FromIntPtr((nint)(*(long*)o));
		gCHandle.Free();
		*(long*)o = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static ErrorMessageHandle* AllocErrorHandle(ErrorMessageHandle* o)
	{
		*(long*)o = (long)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return o;
	}

	/// <summary>
	/// Wraps a non-null ValueHolderHandle as a GCHandle, which is returned boxed. A null field
	/// yields null.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetValueHolderTarget()
	{
		if (ValueHolderHandle != null)
		{
			return GCHandle.FromIntPtr((nint)ValueHolderHandle);
		}
		return null;
	}

	/// <summary>
	/// Clears the field before StoreValueHolder, so a failure in that call leaves no stale handle
	/// value behind.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetValueHolder(object value)
	{
		ValueHolderHandle = null;
		StoreValueHolder(value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool IsHandleAllocated()
	{
		return GetLockTarget() != null;
	}

	/// <summary>
	/// Creates the holder object on first entry and restarts the depth at 0 before counting. Two
	/// nested entries leave InitDepth at 2, and the holder survives until both have left.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void IncrementInitDepth()
	{
		if (!IsHandleAllocated())
		{
			SetValueHolder(new object());
			InitDepth = 0;
		}
		InitDepth++;
	}

	/// <summary>
	/// Each call must pair with an IncrementInitDepth. An extra call drives the depth below zero,
	/// and the holder is then never released by this check.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void DecrementInitDepth()
	{
		InitDepth--;
		if (InitDepth == 0)
		{
			ReleaseValueHolder();
		}
	}

	/// <summary>
	/// Locks on whatever GetLockTarget returns, so the holder must already exist.
	/// TryEnterHandleLock checks this before calling.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterHandleLock()
	{
		Monitor.Enter(GetLockTarget());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitHandleLock()
	{
		Monitor.Exit(GetLockTarget());
	}

	/// <summary>
	/// Returns false without locking when no holder exists. Only a true result must be paired with
	/// an exit.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool TryEnterHandleLock()
	{
		bool result = false;
		if (IsHandleAllocated())
		{
			EnterHandleLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	internal static bool TryExitHandleLock()
	{
		bool result = false;
		if (IsHandleAllocated())
		{
			ExitHandleLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Always bumps the depth, then reports whether a lock target exists. Callers must call
	/// LeaveInitialization even when this returns false.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	internal static bool EnterInitialization()
	{
		IncrementInitDepth();
		return IsHandleAllocated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void LeaveInitialization()
	{
		DecrementInitDepth();
	}

	/// <summary>
	/// Allocates 256 bytes of unmanaged memory, room for 32 function pointers of 8 bytes each, and
	/// stores the encoded start as both the beginning and the end of an empty exit list. Returns 1
	/// only when initialization was entered.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (EnterInitialization())
		{
			OnExitBegin = (delegate*<void>*)EncodePointer((void*)Marshal.AllocHGlobal(256));
			OnExitEnd = OnExitBegin;
			ExitListSize = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same 256-byte, 32-entry setup for the AppDomain exit list. It returns 1 even when
	/// EnterInitialization reports false and nothing was allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (EnterInitialization())
		{
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer((void*)Marshal.AllocHGlobal(256));
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	/// <summary>
	/// The module that contains ThisModule, whose handle ResolveFunctionPointer uses for token
	/// lookups.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		// Treats the pointer's value as a method metadata token in this module. It resolves that
		// token to a method handle and returns the method's native entry point.
		return (delegate*<void*>)GetModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
	}
}
