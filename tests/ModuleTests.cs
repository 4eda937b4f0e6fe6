/*
 * Tests the module's start and unload through Module1's static state: the values the module
 * initializer leaves, and an unload that runs an added domain exit entry once. It also checks that
 * a cleanup failure is kept beside the load failure, and that a method token resolves to its
 * function pointer. Tests that change the state put it back, either by restarting or by restoring
 * saved values.
 */
using System;
using System.Reflection;
using CrtImplementationDetails;
using Xunit;

// The module's state is global: these tests run one after another, and each leaves it as the start left it.
public unsafe class ModuleTests
{
	private static int calls;

	private static void CountCall()
	{
		calls++;
	}

	private static void Fail()
	{
		throw new InvalidOperationException("exit list");
	}

	/// <summary>
	/// Writes the encoded function at the decoded end of the domain exit list and moves the end one
	/// slot on. It returns the old encoded end so a test can undo the change.
	/// </summary>
	private static delegate*<void>* AddToDomainExitList(delegate*<void> function)
	{
		delegate*<void>* saved = Module1.__onexitend_app_domain;
		delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer(saved);
		*end = (delegate*<void>)Module1.EncodePointer(function);
		Module1.__onexitend_app_domain = (delegate*<void>*)Module1.EncodePointer(end + 1);
		return saved;
	}

	[Fact]
	public void TheStartInitializesTheModule()
	{
		Assert.False(Module1.NeedsNativeInitialization());
		Assert.Equal(32uL, Module1.ExitListSize);
		Assert.Equal(32uL, Module1.__exit_list_size_app_domain);
		Assert.True(Module1.IsHandleAllocated());
		Assert.Equal(1, Module1.UnloadHandlerCount);
		Assert.Equal(1, Module1.ModuleUnloadRefCount);
	}

	[Fact]
	public void UnloadRunsTheExitListsOnceAndReleasesTheLock()
	{
		calls = 0;
		AddToDomainExitList(&CountCall);
		Module1.OnAppDomainUnload(null, EventArgs.Empty);
		Assert.Equal(1, calls);
		Assert.Equal(0, Module1.ModuleUnloadRefCount);
		Assert.True(Module1.NeedsNativeInitialization());
		Assert.False(Module1.IsHandleAllocated());
		Module1.OnAppDomainUnload(null, EventArgs.Empty);
		Assert.Equal(1, calls);
		Assert.Equal(0, Module1.ModuleUnloadRefCount);

		Assert.True(Module1.EnterInitialization());
		Module1.LeaveInitialization();
		Assert.False(Module1.IsHandleAllocated());

		// Restarts the module so later tests see the count of 1 that the start leaves.
		Module1.InitializeOnLoad();
		Assert.Equal(1, Module1.ModuleUnloadRefCount);
	}

	[Fact]
	public void ACleanupFailureKeepsBothExceptions()
	{
		delegate*<void>* saved = AddToDomainExitList(&Fail);
		Exception load = new Exception("load");
		ModuleLoadExceptionHandlerException e = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.CleanupAfterLoadFailure(null, load));
		Assert.Same(load, e.InnerException);
		Assert.Equal("exit list", e.NestedException.Message);
		// Puts back the end saved before Fail was added and raises the count by one, back to the
		// start's value.
		Module1.__onexitend_app_domain = saved;
		Module1.ModuleUnloadRefCount++;
	}

	[Fact]
	public void ResolveFunctionPointerTurnsATokenIntoThePointer()
	{
		MethodInfo method = typeof(Module1).GetMethod(nameof(Module1.ThrowBadAlloc), BindingFlags.NonPublic | BindingFlags.Static);
		// The method's metadata token goes in where a function pointer is expected.
		nint pointer = (nint)Module1.ResolveFunctionPointer((delegate*<void*>)method.MetadataToken);
		Assert.Equal(method.MethodHandle.GetFunctionPointer(), pointer);
	}
}
