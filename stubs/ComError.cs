// Stand-in for the native _com_issue_error: on Linux an exception cannot pass from native code into .NET,
// so the COM error is raised here, as managed code of the module.
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static void _com_issue_error(int hr)
	{
		throw new COMException(null, hr);
	}
}
