/*
 * Opens a temporary TAB file through the MapInfo catalog, then checks that the file-table lookup
 * matches its path in any case and that closing removes the table from the catalog only when the
 * path matches.
 */
using System.IO;
using System.Linq;
using MapInfo.Data;
using Xunit;

public unsafe class TableTests
{
	[Fact]
	public void FileTablesAreFoundInAnyCaseAndClosed()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		string tabFile = Path.Combine(folder, "Roads.TAB");
		File.WriteAllText(tabFile, "!table\n!version 300\n");
		Table table = Catalog.OpenTable(tabFile);
		Assert.Equal("Roads", table.Alias);
		CNString path, lower, other;
		fixed (char* a = tabFile, b = tabFile.ToLowerInvariant(), c = Path.Combine(folder, "Rivers.TAB"))
		{
			Module1.InitStringFromWide(&path, a);
			Module1.InitStringFromWide(&lower, b);
			Module1.InitStringFromWide(&other, c);
		}
		Assert.True(Module1.IsFileOpenAsTable(&path));
		Assert.True(Module1.IsFileOpenAsTable(&lower));
		Assert.False(Module1.IsFileOpenAsTable(&other));
		// A path that no open table uses must leave the catalog unchanged.
		Module1.CloseFileTable(&other);
		Assert.Contains(table, Catalog.Tables);
		// The lowercase spelling still closes the table that was opened through the mixed-case
		// path.
		Module1.CloseFileTable(&lower);
		Assert.False(Module1.IsFileOpenAsTable(&path));
		Assert.DoesNotContain(table, Catalog.Tables);
		Module1.FreeString(&path);
		Module1.FreeString(&lower);
		Module1.FreeString(&other);
		Directory.Delete(folder, true);
	}
}
