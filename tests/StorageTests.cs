/*
 * Tests Module1's raw blocks: an overflowing byte count throws, a zero count gives null, and a
 * large string array is 32-byte aligned. Releasing a string vector or a node list frees it and
 * zeroes its slots.
 */
using System;
using Xunit;

public unsafe class StorageTests
{
	[Fact]
	public void AllocationLimitsAndSizes()
	{
		// 2^61 strings of 8 bytes each make 2^64 bytes, which wraps to 0 in a ulong.
		Assert.Throws<OutOfMemoryException>(() => Module1.AllocateStrings(null, 2305843009213693952uL));
		Assert.True(Module1.AllocateDoubles(null, 0) == null);
		// 600 strings take 4800 bytes, at or above the 4096 at which ReleaseAllocation reads a
		// block's start from the 8 bytes before it.
		CNString* strings = Module1.AllocateStrings(null, 600);
		Assert.Equal(0L, (long)strings % 32);
		for (int i = 0; i < 600; i++)
		{
			Module1.InitString(strings + i);
		}
		CNString** vector = stackalloc CNString*[] { strings, strings + 600, strings + 600 };
		Module1.ReleaseStringVector((NativeBlock24Twelve*)vector);
		Assert.True(vector[0] == null && vector[1] == null && vector[2] == null);
	}

	[Fact]
	public void StringVectorsAndListsAreReleasedAndLeftZero()
	{
		CNString* strings = Module1.AllocateStrings(null, 2);
		fixed (char* roads = "Roads", rivers = "Rivers")
		{
			Module1.InitStringFromWide(strings, roads);
			Module1.InitStringFromWide(strings + 1, rivers);
		}
		CNString** vector = stackalloc CNString*[] { strings, strings + 2, strings + 2 };
		Module1.ReleaseStringVector((NativeBlock24Twelve*)vector);
		Assert.True(vector[0] == null && vector[1] == null && vector[2] == null);

		// Slot 0 of each node is its next pointer and slot 1 its previous, with head as the
		// sentinel of the ring head, first, second.
		long* head = (long*)Module1.AllocateElement40(null, 1);
		long* first = (long*)Module1.AllocateElement40(null, 1);
		long* second = (long*)Module1.AllocateElement40(null, 1);
		head[0] = (long)first;
		head[1] = (long)second;
		first[0] = (long)second;
		first[1] = (long)head;
		second[0] = (long)head;
		second[1] = (long)first;
		long* list = stackalloc long[] { (long)head, 2 };
		Module1.ReleaseBlock16Six((NativeBlock16Six*)list);
		Assert.Equal(0L, list[0] | list[1]);
	}
}
