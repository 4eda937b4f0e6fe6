/*
 * Checks native CNString helpers for init, copy, assign, compare, format and free, plus
 * table-pointer dereference; each test frees every string it created.
 */
using System.Runtime.InteropServices;
using Xunit;

public unsafe class StringTests
{
	/// <summary>
	/// Treats the struct's first eight bytes as a pointer to a null-terminated UTF-16 buffer and
	/// copies characters up to the terminator.
	/// </summary>
	internal static string Text(CNString* s)
	{
		return new string((char*)*(long*)s);
	}

	[Fact]
	public void StringsKeepTheirTextThroughCopyAndAssign()
	{
		CNString a, copy, assigned, empty, ansi;
		fixed (char* roads = "Roads")
		{
			Module1.InitStringFromWide(&a, roads);
		}
		Module1.InitStringCopy(&copy, &a);
		Module1.InitString(&assigned);
		Module1.AssignString(&assigned, &a);
		// Self-assignment must leave the text intact, so the later check on assigned covers it.
		Module1.AssignString(&assigned, &assigned);
		Module1.InitString(&empty);
		sbyte* x = stackalloc sbyte[] { (sbyte)'x', 0 };
		Module1.InitStringFromAnsi(&ansi, x);
		Assert.Equal("Roads", Text(&copy));
		Assert.Equal("Roads", Text(&assigned));
		Assert.True(Module1.IsStringEmpty(&empty));
		Assert.False(Module1.IsStringEmpty(&ansi));
		Assert.Equal("x", Text(&ansi));
		fixed (char* upper = "ROADS", rivers = "Rivers")
		{
			Assert.Equal(0, Module1.CompareStringNoCase(&a, upper));
			Assert.True(Module1.CompareStringNoCase(&a, rivers) > 0);
		}
		Module1.FreeString(&a);
		Module1.FreeString(&copy);
		Module1.FreeString(&assigned);
		Module1.FreeString(&empty);
		Module1.FreeString(&ansi);
	}

	[Fact]
	public void FormatStringFormatsAndRaisesOutOfMemoryForAnUnknownConversion()
	{
		CNString* s = stackalloc CNString[1];
		Module1.InitString(s);
		fixed (char* format = "%s has %d tables", name = "Roads", unknown = "%y")
		{
			// Arguments sit in eight-byte slots in conversion order: the %s slot holds the fixed
			// pointer to Roads, and the %d slot holds 3.
			long* argList = stackalloc long[] { (long)name, 3 };
			Module1.FormatString(s, format, (sbyte*)argList);
			Assert.Equal("Roads has 3 tables", Text(s));
			// A fixed local cannot be captured by a lambda, so the pointer is copied into an
			// ordinary local first.
			char* bad = unknown;
			COMException e = Assert.Throws<COMException>(() => Module1.FormatString(s, bad, (sbyte*)argList));
			Assert.Equal(-2147024882, e.ErrorCode);
		}
		Module1.FreeString(s);
	}

	[Fact]
	public void DerefReturnsTheInterfaceAndRaisesPointerErrorForAnEmptySlot()
	{
		IMTablePtr* slot = stackalloc IMTablePtr[1];
		*(long*)slot = 0x5000;
		Assert.Equal(0x5000, (long)Module1.DerefTablePtr(slot));
		*(long*)slot = 0;
		COMException e = Assert.Throws<COMException>(() => Module1.DerefTablePtr(slot));
		Assert.Equal(-2147467261, e.ErrorCode);
	}
}
