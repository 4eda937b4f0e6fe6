// A caller's part of Module1's jobs, on input that it makes itself.
using System;
using System.IO;
using MapInfo.Data;
using MapInfo.Geometry;

unsafe
{
	CNString text;
	Module1.InitString(&text);
	// Both strings stay pinned only inside this block, so FormatString must finish reading them
	// before it ends.
	fixed (char* format = "%s has %d tables", name = "Roads")
	{
		// One 8-byte slot per argument, in the order of the format's fields: the address of name
		// for %s, then 3 for %d.
		long* argList = stackalloc long[] { (long)name, 3 };
		Module1.FormatString(&text, format, (sbyte*)argList);
	}
	// The first 8 bytes of text point at NUL-ended UTF-16 characters, which must be read before
	// FreeString releases them.
	Console.WriteLine(new string((char*)*(long*)&text));
	Module1.FreeString(&text);

	MXT.eDistanceUnit unit = Module1.GetmxtDistanceUnit(DistanceUnit.Kilometer);
	Console.WriteLine($"{DistanceUnit.Kilometer} -> {unit} -> {Module1.GetDistanceUnit(unit)}");

	string folder = Directory.CreateTempSubdirectory().FullName;
	string tabFile = Path.Combine(folder, "Roads.TAB");
	// Catalog.OpenTable throws FileNotFoundException for a missing file, so one is written first.
	File.WriteAllText(tabFile, "!table\n!version 300\n");
	Catalog.OpenTable(tabFile);
	CNString path;
	fixed (char* psz = tabFile)
	{
		Module1.InitStringFromWide(&path, psz);
	}
	Console.WriteLine($"{tabFile} open as a table: {Module1.IsFileOpenAsTable(&path)}");
	Module1.CloseFileTable(&path);
	Console.WriteLine($"after CloseFileTable: {Module1.IsFileOpenAsTable(&path)}");
	Module1.FreeString(&path);
	Directory.Delete(folder, true);
}
