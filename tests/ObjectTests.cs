/*
 * Tests Module1's 8-byte handle slots: a fresh slot reads as null, copies and assignments share
 * the target, equality compares targets by value, and each Destroy call leaves the slot zero. A
 * line width slot holds a LineWidth of the given width.
 */
using MapInfo.Geometry;
using Xunit;

public unsafe class ObjectTests
{
	[Fact]
	public void ObjectSlotsHoldCopyCompareAndDestroy()
	{
		CMObject a, b, c;
		Module1.InitObject(&a);
		Assert.Equal(1, Module1.IsNullObject(&a));
		Module1.SetHandleTarget((NativeHandle*)&a, "Roads");
		Assert.Equal(0, Module1.IsNullObject(&a));
		Module1.CopyObject(&b, &a);
		Module1.DestroyMap((CMMap*)&a);
		Assert.Equal(0L, *(long*)&a);
		Assert.Equal("Roads", Module1.GetHandleTarget((NativeHandle*)&b));
		Module1.InitObject(&c);
		Module1.AssignObject(&c, &b);
		Assert.Equal(1, Module1.ObjectsEqual(&b, &c));
		Assert.Equal(0, Module1.ObjectsNotEqual(&b, &c));
		// A new string instance with the same text still compares equal, which rules out
		// comparison by reference.
		Module1.SetHandleTarget((NativeHandle*)&c, new string('R', 1) + "oads");
		Assert.Equal(1, Module1.ObjectsEqual(&b, &c));
		Module1.SetHandleTarget((NativeHandle*)&c, "Rivers");
		Assert.Equal(1, Module1.ObjectsNotEqual(&b, &c));
		Module1.DestroyFeatureLayer((CMFeatureLayer*)&b);
		Module1.DestroyGroupLayer((CMGroupLayer*)&c);
		Assert.Equal(0L, *(long*)&b + *(long*)&c);
	}

	[Fact]
	public void LineWidthIsHeldAndLetGo()
	{
		CMLineWidth width;
		Module1.InitLineWidth(&width, 2.5);
		Assert.Equal(2.5, ((LineWidth)Module1.GetHandleTarget((NativeHandle*)&width)).Width);
		Module1.DestroyLineWidth(&width);
		Assert.Equal(0L, *(long*)&width);
	}
}
