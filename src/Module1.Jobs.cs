using System;
using System.Runtime.InteropServices;
using MapInfo.Data;
using MapInfo.Geometry;

internal partial class Module1
{
	internal unsafe static void DestroyObject(CMObject* o)
	{
		FreeHandle((NativeHandle*)o);
	}

	internal static LineWidth NewLineWidth(double dLineWidth)
	{
		return new LineWidth(dLineWidth);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFileOpenAsTableInternal(CNString* nsTabFileName)
	{
		return FindFileTable(nsTabFileName) != null;
	}

	internal unsafe static void CloseFileTableInternal(CNString* nsTabFileName)
	{
		Table table = FindFileTable(nsTabFileName);
		if (table != null)
		{
			Catalog.CloseTable(table);
		}
	}

	/// <summary>
	/// File names compare without regard to letter case, as Windows compares them.
	/// </summary>
	internal unsafe static Table FindFileTable(CNString* nsTabFileName)
	{
		foreach (Table table in Catalog.Tables)
		{
			fixed (char* psz = table.TabFile)
			{
				if (CompareStringNoCase(nsTabFileName, psz) == 0)
				{
					return table;
				}
			}
		}
		return null;
	}

	internal static void ThrowBadAlloc()
	{
		throw new OutOfMemoryException();
	}

	/// <summary>
	/// The block is aligned to 32 bytes and the start of the underlying allocation is kept in the 8 bytes
	/// before it; LargeBlockExtra is the room that takes.
	/// </summary>
	internal const ulong LargeBlockExtra = 39;

	internal unsafe static void* AllocateLargeBlock(ulong bytes)
	{
		ulong num = bytes + LargeBlockExtra;
		if (num <= bytes)
		{
			ThrowBadAlloc();
		}
		ulong start = (ulong)@new(num);
		ulong* result = (ulong*)((start + LargeBlockExtra) & ~31uL);
		result[-1] = start;
		return result;
	}

	internal unsafe static void ReleaseAllocation(void* block, ulong bytes)
	{
		if (bytes >= 4096)
		{
			delete((void*)((ulong*)block)[-1], bytes + LargeBlockExtra);
		}
		else
		{
			delete(block, bytes);
		}
	}

	internal unsafe static void TidyStringVector(NativeBlock24Twelve* o)
	{
		CNString** vector = (CNString**)o;
		if (vector[0] != null)
		{
			for (CNString* s = vector[0]; s != vector[1]; s++)
			{
				FreeString(s);
			}
			ReleaseAllocation(vector[0], (ulong)(vector[2] - vector[0]) * 8);
		}
		vector[0] = null;
		vector[1] = null;
		vector[2] = null;
	}

	internal unsafe static void TidyElement40Storage(std.Element40Storage* storage, std.Element40Alloc* alloc)
	{
		TidyNodeList((long*)storage, 40);
	}

	internal unsafe static void TidyElement48Storage(std.Element48Storage* storage, std.Element48Alloc* alloc)
	{
		TidyNodeList((long*)storage, 48);
	}

	/// <summary>
	/// The storage is a sentinel head pointer and a count; each node starts with its next and previous
	/// node pointers.
	/// </summary>
	internal unsafe static void TidyNodeList(long* storage, ulong nodeSize)
	{
		long* head = (long*)storage[0];
		if (head != null)
		{
			long* node = (long*)head[0];
			while (node != head)
			{
				long* next = (long*)node[0];
				ReleaseAllocation(node, nodeSize);
				node = next;
			}
			ReleaseAllocation(head, nodeSize);
		}
		storage[0] = 0;
		storage[1] = 0;
	}

	internal unsafe static void OrphanContainer(std.ContainerBase* o)
	{
	}

	internal unsafe static void DestroyListAllocator(std.ListAllocator* o)
	{
	}
}
